/*
 * Manages button records linked to menu modules: single and batch saves that insert when Id is
 * empty and update otherwise, single and batch deletes, and a filtered page query. Unlike the
 * module saves, nothing here sets default flags or timestamps, so callers must supply them. The
 * page query builds its filters from the JSON condition string on Pagination, then counts and
 * pages the result.
 */
using Jalrano.AdminApplication.Entity;
using Jalrano.AdminApplication.Infrastructure.Service;
using Jalrano.AdminApplication.Json;
using Jalrano.Models;
using Microsoft.EntityFrameworkCore;

namespace Jalrano.AdminApplication.ModuleButton
{
    public class ModuleButtonService : BaseEntityService<ModuleButtonEntity>, IService
    {
        public ModuleButtonService(BaseDbContext dbContext) : base(dbContext)
        {

        }
        public async Task<ModuleButtonEntity?> GetEntity(string keyValue)
        {
            return await Find().FirstOrDefaultAsync(t => t.Id == keyValue);
        }
        /// <param name="entity">菜单按钮实体</param>
        public async Task<int> SaveForm(ModuleButtonEntity entity)
        {
            // A null or empty Id selects insert through the base AddAsync. Any other Id is treated
            // as an existing row and updated.
            if (string.IsNullOrEmpty(entity.Id))
            {
                return await AddAsync(entity);
            }
            return await UpdateAsync(entity);

        }
        /// <param name="list">菜单按钮集合</param>
        public async Task<int> SaveForm(List<ModuleButtonEntity> list)
        {
            // Items are only staged on the shared context in this loop. One SaveChangesAsync
            // commits the whole list and returns the number of rows written.
            foreach (var item in list)
            {
                if (string.IsNullOrEmpty(item.Id))
                {
                    await _context.AddAsync(item);
                }
                else
                {
                    _context.Update(item);
                }
            }
            return await _context.SaveChangesAsync();
        }

        /// <param name="id">主键值</param>
        public async Task<int> Remove(string id)
        {
            // Removes only this button. A missing id throws ArgumentNullException named after id.
            var entity = await Find().FirstOrDefaultAsync(t => t.Id == id);
            ArgumentNullException.ThrowIfNull(entity, nameof(id));
            return await RemoveAsync(entity);
        }
        /// <param name="ids">主键值集合</param>
        public async Task<int> Remove(List<string> ids)
        {
            // Unmatched ids are skipped. When nothing matches, the method returns 0 without
            // calling the base remove.
            var entityList = await Find().Where(t => ids.Contains(t.Id)).ToListAsync();
            if (entityList.Count == 0) return 0;
            return await RemoveRangeAsync(entityList);
        }
        /// <summary>
        /// 获取页面展示列表数据
        /// </summary>
        public async Task<QueryResult> GetPaginaList(Pagination pagination)
        {
            var iQuery = Find();
            // Each present, non-empty key adds an AND filter. moduleId, parentId, icon, enCode,
            // fullName and actionAddress match by substring, and sortCode matches by integer
            // equality. An exception in this block is swallowed, keeping only the filters added
            // before it.
            if (!string.IsNullOrEmpty(pagination.ConditionJson) && pagination.ConditionJson != "")
            {
                try
                {
                    var queryJo = pagination.ConditionJson.ToJObject();
                    if (queryJo["moduleId"] != null && !string.IsNullOrEmpty(queryJo["moduleId"].ToString()))
                    {
                        iQuery = iQuery.Where(t => t.ModuleId.Contains(queryJo["moduleId"].ToString()));
                    }
                    if (queryJo["parentId"] != null && !string.IsNullOrEmpty(queryJo["parentId"].ToString()))
                    {
                        iQuery = iQuery.Where(t => t.ParentId.Contains(queryJo["parentId"].ToString()));
                    }
                    if (queryJo["icon"] != null && !string.IsNullOrEmpty(queryJo["icon"].ToString()))
                    {
                        iQuery = iQuery.Where(t => t.Icon.Contains(queryJo["icon"].ToString()));
                    }
                    if (queryJo["enCode"] != null && !string.IsNullOrEmpty(queryJo["enCode"].ToString()))
                    {
                        iQuery = iQuery.Where(t => t.EnCode.Contains(queryJo["enCode"].ToString()));
                    }
                    if (queryJo["fullName"] != null && !string.IsNullOrEmpty(queryJo["fullName"].ToString()))
                    {
                        iQuery = iQuery.Where(t => t.FullName.Contains(queryJo["fullName"].ToString()));
                    }
                    if (queryJo["actionAddress"] != null && !string.IsNullOrEmpty(queryJo["actionAddress"].ToString()))
                    {
                        iQuery = iQuery.Where(t => t.ActionAddress.Contains(queryJo["actionAddress"].ToString()));
                    }
                    if (queryJo["sortCode"] != null && !string.IsNullOrEmpty(queryJo["sortCode"].ToString()))
                    {
                        iQuery = iQuery.Where(t => t.SortCode == queryJo["sortCode"].GetValue<int>());
                    }

                }
                catch
                {

                }
            }
            // The total is counted before Skip and Take. With Page 1 and Rows 10, the query skips
            // 0 rows and takes 10.
            var count = await iQuery.CountAsync();
            iQuery = iQuery.Skip((pagination.Page - 1) * pagination.Rows).Take(pagination.Rows);
            QueryResult queryResult = new()
            {
                Count = count,
                Data = await iQuery.ToListAsync()
            };
            return queryResult;
        }
    }
}
