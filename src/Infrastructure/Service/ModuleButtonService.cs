/*
 * Reads module button records for paged admin lists and for the set of buttons a role may use.
 * Both paging methods filter the queryable from Find, count the matches, then order and page that
 * same query. GetAutherButton uses an entity query when isSystem is true and a Dapper SQL query on
 * the connection from DbConnection otherwise.
 */
using Jalrano.AdminApplication.Entity;
using Jalrano.Models;
using Dapper;
using Microsoft.EntityFrameworkCore;
using System.Text.Json;
using System.Text;
using System.Data;
using Jalrano.AdminApplication.Infrastructure.Interface;
using Jalrano.AdminApplication.Json;

namespace Jalrano.AdminApplication.Infrastructure.Service
{
    public class ModuleButtonService : BaseEntityService<ModuleButtonEntity>, IService
    {
        public ModuleButtonService(BaseDbContext dbContext) : base(dbContext)
        {
        }

        /// <summary>
        /// With no ConditionJson, every button is counted and paged.
        /// </summary>
        public async Task<QueryResult> GetPaginaList(Pagination pagination)
        {
            var query = Find();
            if (!string.IsNullOrEmpty(pagination.ConditionJson) && pagination.ConditionJson != "")
            {
                try
                {
                    // A parse failure or a failing key read lands in the empty catch below, and
                    // the query then runs with whatever filters were added before it.
                    var queryJson = JsonExtend.ToJObject(pagination.ConditionJson);
                    // Each key adds a filter only when present and non-empty; text keys match
                    // substrings, so moduleId "12" also keeps a ModuleId of "312", while sortCode
                    // alone must match exactly.
                    if (queryJson["moduleId"] != null && !string.IsNullOrEmpty(queryJson["moduleId"].ToString()))
                    {
                        query = query.Where(t => t.ModuleId.Contains(queryJson["moduleId"].ToString()));
                    }
                    if (queryJson["parentId"] != null && !string.IsNullOrEmpty(queryJson["parentId"].ToString()))
                    {
                        query = query.Where(t => t.ParentId.Contains(queryJson["parentId"].ToString()));
                    }
                    if (queryJson["icon"] != null && !string.IsNullOrEmpty(queryJson["icon"].ToString()))
                    {
                        query = query.Where(t => t.Icon.Contains(queryJson["icon"].ToString()));
                    }
                    if (queryJson["enCode"] != null && !string.IsNullOrEmpty(queryJson["enCode"].ToString()))
                    {
                        query = query.Where(t => t.EnCode.Contains(queryJson["enCode"].ToString()));
                    }
                    if (queryJson["fullName"] != null && !string.IsNullOrEmpty(queryJson["fullName"].ToString()))
                    {
                        query = query.Where(t => t.FullName.Contains(queryJson["fullName"].ToString()));
                    }
                    if (queryJson["actionAddress"] != null && !string.IsNullOrEmpty(queryJson["actionAddress"].ToString()))
                    {
                        query = query.Where(t => t.ActionAddress.Contains(queryJson["actionAddress"].ToString()));
                    }
                    if (queryJson["sortCode"] != null && !string.IsNullOrEmpty(queryJson["sortCode"].ToString()))
                    {
                        query = query.Where(t => t.SortCode == queryJson["sortCode"].GetValue<int>());
                    }
                }
                catch
                {
                }
            }
            // Counting before paging makes Count the total over all pages, not just the rows
            // returned.
            var count = await query.CountAsync();
            // Page is 1-based: Page 3 with Rows 20 skips 40 rows and returns rows 41 to 60;
            // ordering by Id after SortCode fixes the order of rows that share a SortCode across
            // pages.
            query = query.OrderBy(t => t.SortCode).ThenBy(t => t.Id).Skip((pagination.Page - 1) * pagination.Rows).Take(pagination.Rows);
            var queryResult = new QueryResult
            {
                Count = count,
                Data = await query.ToListAsync()
            };
            return queryResult;
        }

        /// <summary>
        /// Pages one module's buttons matched on exact ModuleId, sets Code to 0 and orders by
        /// SortCode alone.
        /// </summary>
        public async Task<QueryResult> GetPaginaList(Pagination pagination, string moduleId)
        {
            var query = Find().Where(t => t.ModuleId == moduleId);
            var count = await query.CountAsync();
            query = query.OrderBy(t => t.SortCode).Skip((pagination.Page - 1) * pagination.Rows).Take(pagination.Rows);
            var queryResult = new QueryResult
            {
                Code = 0,
                Count = count,
                Data = await query.ToListAsync()
            };
            return queryResult;
        }

        public async Task<List<ModuleButtonEntity>> GetAutherButton(string moduleId, string roleId, bool isSystem)
        {
            IDbConnection db = this.DbConnection();
            if (isSystem)
            {
                // System callers get every button of the module, read synchronously; roleId is not
                // used on this path.
                return Find().Where(t => t.ModuleId == moduleId).OrderBy(t => t.SortCode).ToList();
            }
            else
            {
                StringBuilder strSql = new StringBuilder();
                strSql.AppendLine(" SELECT t1.* ");
                strSql.AppendLine(" FROM  Base_ModuleButton t1 ");
                // ItemId links an authorization row to a button; the ObjectId test in WHERE drops
                // buttons with no row for the role, and a button with several matching rows comes
                // back once per row.
                strSql.AppendLine(" LEFT JOIN Base_Authorize t2 ON t2.ItemId = t1.ModuleButtonId ");
                strSql.AppendLine(" WHERE t1.ModuleId = @ModuleId ");
                strSql.AppendLine(" AND t2.ObjectId = @ObjectId");
                strSql.AppendLine(" ORDER BY t1.SortCode");
                // Values are bound as @ModuleId and @ObjectId parameters rather than pasted into
                // the SQL text; result columns map to ModuleButtonEntity properties by name.
                return (await db.QueryAsync<ModuleButtonEntity>(strSql.ToString(), new { ModuleId = moduleId, ObjectId = roleId })).ToList();
            }
        }
    }
}
