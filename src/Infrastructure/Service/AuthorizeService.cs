/*
 * Lists authorization rows a page at a time, narrowed by optional filters read from the
 * pagination's condition JSON. It also checks whether any authorization points at a module whose
 * URL starts with a given path. Paging goes through the EF Core query from Find. The path check
 * runs raw SQL with Dapper over the context's own connection, taken from the base service's
 * DbConnection.
 */
using Jalrano.AdminApplication.Entity;
using Jalrano.AdminApplication.Infrastructure.Interface;
using Jalrano.AdminApplication.Json;
using Jalrano.Models;
using Dapper;
using Microsoft.EntityFrameworkCore;
using System.Data;
using System.Linq.Expressions;
using System.Text.Json.Nodes;
namespace Jalrano.AdminApplication.Infrastructure.Service
{
    public class AuthorizeService:BaseEntityService<AuthorizeEntity>,IService
    {
        public AuthorizeService(BaseDbContext dbContext) : base(dbContext)
        {
        }
        /// <summary>
        /// 获取数据
        /// </summary>
        /// <param name="pagination">分页对象</param>
        public async Task<QueryResult> GetPaginaList(Pagination pagination)
        {
            var query = Find();
            if (!string.IsNullOrEmpty(pagination.ConditionJson) && pagination.ConditionJson != "")
            {
                // If the condition text cannot be parsed, the exception is swallowed and the list
                // is returned without filters.
                try
                {
                    var jwhere = pagination.ConditionJson.ToJObject();
                    // Each key narrows the query only when it is present and non-empty, and the
                    // filters combine as AND. Category, itemType and sortCode are compared for
                    // equality as integers; for example {"category":1} keeps only rows with
                    // Category 1.
                    if (jwhere["category"] != null && !string.IsNullOrEmpty(jwhere["category"].ToString()))
                        query = query.Where(t => t.Category == jwhere["category"].GetValue<int>());
                    if (jwhere["objectId"] != null && !string.IsNullOrEmpty(jwhere["objectId"].ToString()))
                        query = query.Where(t => t.ObjectId.Contains(jwhere["objectId"].ToString()));
                    if (jwhere["itemType"] != null && !string.IsNullOrEmpty(jwhere["itemType"].ToString()))
                        query = query.Where(t => t.ItemType == jwhere["itemType"].GetValue<int>());
                    if (jwhere["itemId"] != null && !string.IsNullOrEmpty(jwhere["itemId"].ToString()))
                        query = query.Where(t => t.ItemId.Contains(jwhere["itemId"].ToString()));
                    if (jwhere["sortCode"] != null && !string.IsNullOrEmpty(jwhere["sortCode"].ToString()))
                        query = query.Where(t => t.SortCode == jwhere["sortCode"].GetValue<int>());
                    if (jwhere["createUserId"] != null && !string.IsNullOrEmpty(jwhere["createUserId"].ToString()))
                        query = query.Where(t => t.CreateUserId.Contains(jwhere["createUserId"].ToString()));
                    if (jwhere["createUserName"] != null && !string.IsNullOrEmpty(jwhere["createUserName"].ToString()))
                        query = query.Where(t => t.CreateUserName.Contains(jwhere["createUserName"].ToString()));
                }
                catch { }
            }
            // Counted after filtering but before paging, so Count is the total number of matches
            // across all pages.
            var count = await query.CountAsync();
            // Page is 1-based: Page 2 with Rows 20 skips 20 rows and takes up to 20.
            query = query.Skip((pagination.Page - 1) * pagination.Rows).Take(pagination.Rows);
            var result = new QueryResult
            {
                Count = count, 
                Data = await query.ToListAsync()
            };
            return result;
        }
        /// <summary>
        /// 检查留空匹配动态路由
        /// </summary>
        /// <param name="fristPath">路由上的值</param>
        /// <returns></returns> 
        public async Task<bool> CheckExists(string fristPath)
        {
            // Counts authorization rows whose ObjectId is the ModuleId of any module whose
            // UrlAddress matches the LIKE pattern. For example, "/admin" matches modules at
            // "/admin/user".
            string sql = "select count(1) from Base_Authorize where ObjectId  in (select ModuleId from Base_Module where 1=1 and UrlAddress like @path)";
            // The trailing % turns the path into a prefix match, and any % or _ inside the path
            // also acts as a wildcard. The value is passed as a parameter rather than spliced into
            // the SQL.
            return (await DbConnection().QueryFirstOrDefaultAsync<int>(sql, new { path = fristPath + "%" })) > 0;
        }

    }
}
