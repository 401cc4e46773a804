/*
 * Reads and writes user relation rows through BaseDbContext with the generic entity service
 * helpers. The single save inserts or updates by whether Id is empty, without touching timestamps.
 * The batch save stamps timestamps and commits once. The paged list builds filters from an
 * optional JSON condition string inside a try block, counts the matches and returns one page in
 * database order.
 */
using Jalrano.AdminApplication.Entity;
using Jalrano.AdminApplication.Infrastructure.Service;
using Jalrano.AdminApplication.Extensions;
using Jalrano.Models;
using Jalrano.AdminApplication.Json;
using Microsoft.EntityFrameworkCore;
using System.Text.Json.Nodes;

namespace Jalrano.AdminApplication.Userrelation
{
    public class UserRelationService : BaseEntityService<UserRelationEntity>, IService
    {
        public UserRelationService(BaseDbContext dbContext) : base(dbContext)
        {
        }
        /// <summary>
        /// 获取用户关系表实体
        /// </summary>
        /// <param name="keyValue"></param>
        /// <returns></returns>
        public async Task<UserRelationEntity> GetEntity(string keyValue)
        {
            // Returns null when no relation has this key.
            return await Find().Where(t => t.Id == keyValue).FirstOrDefaultAsync();
        }

        /// <summary>
        /// 保存表单（新增、修改）
        /// </summary>
        /// <param name="entity">实体对象</param>
        /// <returns></returns>
        public async Task<int> SaveForm(UserRelationEntity entity)
        {
            // This overload sets neither CreateDate nor ModifyDate, so the entity is stored with
            // whatever dates it carries.
            if (string.IsNullOrEmpty(entity.Id))
            {
                return await this.AddAsync(entity);
            }
            return await this.UpdateAsync(entity);
        }
        /// <summary>
        /// 保存表单（新增、修改）
        /// </summary>
        /// <param name="list">实体对象列表</param>
        /// <returns></returns>
        public async Task<int> SaveForm(List<UserRelationEntity> list)
        {
            // Items are only staged here; SaveChangesAsync after the loop writes all of them at
            // once and returns the row count. New items get only CreateDate.
            foreach (var item in list)
            {
                if (string.IsNullOrEmpty(item.Id))
                {
                    item.CreateDate = DateTime.Now;
                    await _context.AddAsync(item);
                    continue;
                }
                item.ModifyDate = DateTime.Now;
                // Update marks every property modified, so all columns are written from the item.
                _context.Update(item);
            }
            return await _context.SaveChangesAsync();
        }
        /// <summary>
        /// 删除表单
        /// </summary>
        /// <param name="id">主键值</param>
        /// <returns></returns>
        public async Task<int> Remove(string id)
        {
            var entity = await Find().Where(t => t.Id == id).FirstOrDefaultAsync();
            // A missing relation throws ArgumentNullException named after id.
            ArgumentNullException.ThrowIfNull(entity, nameof(id));
            return await this.RemoveAsync(entity);
        }
        /// <summary>
        /// 删除多个表单
        /// </summary>
        /// <param name="ids">主键值数组</param>
        /// <returns></returns>
        public async Task<int> Remove(List<string> ids)
        {
            var data = await Find().Where(t => ids.Contains(t.Id)).ToListAsync();
            // Unmatched ids are skipped; if none are found, the method returns 0 without a remove
            // call.
            if (data.Count == 0) { return 0; }
            return await this.RemoveRangeAsync(data);
        }
        #region 获取数据
        /// <summary>
        /// 获取列表
        /// </summary>
        /// <param name="pagination">分页参数</param>
        /// <returns></returns>
        public async Task<QueryResult> GetPaginaList(Pagination pagination)
        {
            IQueryable<UserRelationEntity> iQuery = Find();
            if (!string.IsNullOrEmpty(pagination.ConditionJson) && pagination.ConditionJson != "")
            {
                // Any exception while parsing the JSON or testing the keys is swallowed: filters
                // added before it stay, later ones are skipped, and the query still runs. Values
                // read inside the Where lambdas are evaluated by EF Core when the query executes
                // at CountAsync, which is outside this block.
                try
                {
                    var querydata = pagination.ConditionJson.ToJObject();
                    if (querydata["userId"] != null && !string.IsNullOrEmpty(querydata["userId"].ToString()))
                    {
                        // Text keys use Contains, so userId "12" matches "a123", while category,
                        // isDefault and sortCode need JSON numbers for GetValue<int>.
                        iQuery = iQuery.Where(t => t.UserId.Contains(querydata["userId"].ToString()));
                    }
                    if (querydata["category"] != null && !string.IsNullOrEmpty(querydata["category"].ToString()))
                    {
                        iQuery = iQuery.Where(t => t.Category == querydata["category"].GetValue<int>());
                    }
                    if (querydata["objectId"] != null && !string.IsNullOrEmpty(querydata["objectId"].ToString()))
                    {
                        iQuery = iQuery.Where(t => t.ObjectId.Contains(querydata["objectId"].ToString()));
                    }
                    if (querydata["isDefault"] != null && !string.IsNullOrEmpty(querydata["isDefault"].ToString()))
                    {
                        iQuery = iQuery.Where(t => t.IsDefault == querydata["isDefault"].GetValue<int>());
                    }
                    if (querydata["sortCode"] != null && !string.IsNullOrEmpty(querydata["sortCode"].ToString()))
                    {
                        iQuery = iQuery.Where(t => t.SortCode == querydata["sortCode"].GetValue<int>());
                    }
                    if (querydata["createUserId"] != null && !string.IsNullOrEmpty(querydata["createUserId"].ToString()))
                    {
                        iQuery = iQuery.Where(t => t.CreateUserId.Contains(querydata["createUserId"].ToString()));
                    }
                    if (querydata["createUserName"] != null && !string.IsNullOrEmpty(querydata["createUserName"].ToString()))
                    {
                        iQuery = iQuery.Where(t => t.CreateUserName.Contains(querydata["createUserName"].ToString()));
                    }

                }
                catch
                {

                }



            }
            // The count is taken before paging, so Count covers all matches.
            var total = await iQuery.CountAsync();
            // No OrderBy is applied, so page contents follow database order; page 2 with 10 rows
            // skips 10 and takes the next 10.
            iQuery = iQuery.Skip((pagination.Page - 1) * pagination.Rows).Take(pagination.Rows);
            QueryResult result = new QueryResult();
            result.Count = total;
            result.Data = await iQuery.ToListAsync();
            return result;
        }
        #endregion

    }
}
