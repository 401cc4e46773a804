/*
 * Manages menu module records: single and batch saves that insert when Id is empty and update
 * otherwise, an enabled-flag toggle, single, batch and parent-with-children deletes, a filtered
 * page query, and a list of enabled, non-deleted modules. Writes go through either base-class
 * helpers or the shared _context. Each batch write commits with one SaveChangesAsync call, so its
 * result is the number of rows written. Page-query filters come from a JSON string on Pagination
 * and are added onto the IQueryable from Find before counting and paging.
 */
using Jalrano.AdminApplication.Entity;
using Jalrano.AdminApplication.Infrastructure.Service;
using Jalrano.AdminApplication.Json;
using Jalrano.Models;
using Microsoft.EntityFrameworkCore;

namespace Jalrano.AdminApplication.Module
{
    public class ModuleService : BaseEntityService<ModuleEntity>, IService
    {
        public ModuleService(BaseDbContext dbContext) : base(dbContext)
        {
            
        }
        /// <summary>
        /// Flips Enabled: 1 becomes 0, and any other value, such as 0 or 2, becomes 1. A missing id
        /// throws ArgumentNullException named after keyValue. A found entity always has an Id, so
        /// SaveForm takes the update path.
        /// </summary>
        public async Task<int> Enabled(string keyValue)
        {
            var entity = await Find().FirstOrDefaultAsync(t => t.Id == keyValue);
            ArgumentNullException.ThrowIfNull(entity, nameof(keyValue));
            entity.Enabled = entity.Enabled == 1 ? 0 : 1;
            return await SaveForm(entity);
        }
        public async Task<ModuleEntity?> GetEntity(string keyValue)
        {
            return await Find().FirstOrDefaultAsync(t => t.Id == keyValue);
        }
        /// <param name="entity">菜单对象</param>
        public async Task<int> SaveForm(ModuleEntity entity)
        {
            // A null or empty Id marks a new record, which is forced to DeleteMark 0 before
            // insert. Unlike the list overload, this path leaves Enabled and the dates as given.
            if (string.IsNullOrEmpty(entity.Id))
            {
                entity.DeleteMark = 0;
                return await AddAsync(entity);
            }
            return await UpdateAsync(entity);

        }
        /// <param name="list">菜单集合</param>
        public async Task<int> SaveForm(List<ModuleEntity> list)
        {
            // Items are only staged on the context in this loop, and the single SaveChangesAsync
            // below commits the whole list together.
            foreach (var item in list)
            {
                if (string.IsNullOrEmpty(item.Id))
                {
                    // New items get both timestamps set to the same local time, plus DeleteMark 0
                    // and Enabled 1, overwriting whatever the caller supplied.
                    item.CreateDate = DateTime.Now;
                    item.DeleteMark = 0;
                    item.Enabled = 1;
                    item.ModifyDate = DateTime.Now;
                    await _context.AddAsync(item);
                }
                else
                {
                    // Existing items only refresh ModifyDate, and CreateDate and the flags keep
                    // the caller's values.
                    item.ModifyDate = DateTime.Now;
                    _context.Update(item);
                }
            }
            return await _context.SaveChangesAsync();
        }

        /// <param name="id">主键值</param>
        public async Task<int> RemoveAsync(string id)
        {
            // Deletes the module plus its direct children, meaning those whose ParentId equals id;
            // grandchildren are not visited. FirstAsync throws if id matches nothing. Because that
            // happens before SaveChangesAsync, the children staged for removal are not deleted by
            // this call.
            var list = await Find().Where(t => t.ParentId == id).ToListAsync();
            _context.RemoveRange(list);
            _context.Remove(await Find().Where(t => t.Id == id).FirstAsync());
            return await _context.SaveChangesAsync();
        }
        /// <param name="id">主键值</param>
        public async Task<int> Remove(string id)
        {
            // Unlike RemoveAsync(string), this looks up only the one entity and passes it to the
            // base entity overload, so children stay in place. A missing id throws
            // ArgumentNullException.
            var entity = await Find().FirstOrDefaultAsync(t => t.Id == id);
            ArgumentNullException.ThrowIfNull(entity, nameof(id));
            return await RemoveAsync(entity);
        }
        /// <param name="ids">主键值集合</param>
        public async Task<int> Remove(List<string> ids)
        {
            // Ids with no matching row are skipped silently. If none match, the method returns 0
            // without calling the base helper.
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
            // Each recognised key with a non-empty value adds one Where, so the filters combine
            // with AND. Text fields match by substring Contains. The allow flags, sortCode,
            // deleteMark and enabledMark match by integer equality, and the key enabledMark maps
            // to the Enabled column.
            if (!string.IsNullOrEmpty(pagination.ConditionJson) && pagination.ConditionJson != "")
            {
                // Any exception raised in this block, whether from parsing or from reading a
                // value, is caught and ignored. Filters added before it stay on the query, and the
                // rest are dropped.
                try
                {
                    var queryJo = pagination.ConditionJson.ToJObject();
                    if (queryJo["parentId"] != null && !string.IsNullOrEmpty(queryJo["parentId"].ToString()))
                    {
                        iQuery = iQuery.Where(t => t.ParentId.Contains(queryJo["parentId"].ToString()));
                    }
                    if (queryJo["enCode"] != null && !string.IsNullOrEmpty(queryJo["enCode"].ToString()))
                    {
                        iQuery = iQuery.Where(t => t.EnCode.Contains(queryJo["enCode"].ToString()));
                    }
                    if (queryJo["fullName"] != null && !string.IsNullOrEmpty(queryJo["fullName"].ToString()))
                    {
                        iQuery = iQuery.Where(t => t.FullName.Contains(queryJo["fullName"].ToString()));
                    }
                    if (queryJo["icon"] != null && !string.IsNullOrEmpty(queryJo["icon"].ToString()))
                    {
                        iQuery = iQuery.Where(t => t.Icon.Contains(queryJo["icon"].ToString()));
                    }
                    if (queryJo["urlAddress"] != null && !string.IsNullOrEmpty(queryJo["urlAddress"].ToString()))
                    {
                        iQuery = iQuery.Where(t => t.UrlAddress.Contains(queryJo["urlAddress"].ToString()));
                    }
                    if (queryJo["target"] != null && !string.IsNullOrEmpty(queryJo["target"].ToString()))
                    {
                        iQuery = iQuery.Where(t => t.Target.Contains(queryJo["target"].ToString()));
                    }
                    if (queryJo["allowExpand"] != null && !string.IsNullOrEmpty(queryJo["allowExpand"].ToString()))
                    {
                        iQuery = iQuery.Where(t => t.AllowExpand == queryJo["allowExpand"].GetValue<int>());
                    }
                    if (queryJo["allowEdit"] != null && !string.IsNullOrEmpty(queryJo["allowEdit"].ToString()))
                    {
                        iQuery = iQuery.Where(t => t.AllowEdit == queryJo["allowEdit"].GetValue<int>());
                    }
                    if (queryJo["allowDelete"] != null && !string.IsNullOrEmpty(queryJo["allowDelete"].ToString()))
                    {
                        iQuery = iQuery.Where(t => t.AllowDelete == queryJo["allowDelete"].GetValue<int>());
                    }
                    if (queryJo["sortCode"] != null && !string.IsNullOrEmpty(queryJo["sortCode"].ToString()))
                    {
                        iQuery = iQuery.Where(t => t.SortCode == queryJo["sortCode"].GetValue<int>());
                    }
                    if (queryJo["deleteMark"] != null && !string.IsNullOrEmpty(queryJo["deleteMark"].ToString()))
                    {
                        iQuery = iQuery.Where(t => t.DeleteMark == queryJo["deleteMark"].GetValue<int>());
                    }
                    if (queryJo["enabledMark"] != null && !string.IsNullOrEmpty(queryJo["enabledMark"].ToString()))
                    {
                        iQuery = iQuery.Where(t => t.Enabled == queryJo["enabledMark"].GetValue<int>());
                    }
                    if (queryJo["description"] != null && !string.IsNullOrEmpty(queryJo["description"].ToString()))
                    {
                        iQuery = iQuery.Where(t => t.Description.Contains(queryJo["description"].ToString()));
                    }
                    if (queryJo["createUserId"] != null && !string.IsNullOrEmpty(queryJo["createUserId"].ToString()))
                    {
                        iQuery = iQuery.Where(t => t.CreateUserId.Contains(queryJo["createUserId"].ToString()));
                    }
                    if (queryJo["createUserName"] != null && !string.IsNullOrEmpty(queryJo["createUserName"].ToString()))
                    {
                        iQuery = iQuery.Where(t => t.CreateUserName.Contains(queryJo["createUserName"].ToString()));
                    }
                    if (queryJo["modifyUserId"] != null && !string.IsNullOrEmpty(queryJo["modifyUserId"].ToString()))
                    {
                        iQuery = iQuery.Where(t => t.ModifyUserId.Contains(queryJo["modifyUserId"].ToString()));
                    }
                    if (queryJo["modifyUserName"] != null && !string.IsNullOrEmpty(queryJo["modifyUserName"].ToString()))
                    {
                        iQuery = iQuery.Where(t => t.ModifyUserName.Contains(queryJo["modifyUserName"].ToString()));
                    }

                }
                catch
                {

                }
            }
            // The count is taken before paging, so it reports all matching rows rather than just
            // this page. Page is 1-based: Page 3 with Rows 20 skips 40 rows and takes 20.
            var count = await iQuery.CountAsync();
            iQuery = iQuery.Skip((pagination.Page - 1) * pagination.Rows).Take(pagination.Rows);
            QueryResult queryResult = new()
            {
                Count = count,
                Data = await iQuery.ToListAsync()
            };
            return queryResult;
        }
        /// <summary>
        /// 获取启用的菜单
        /// </summary>
        public async Task<List<ModuleEntity>> GetModuleEnableList()
        {
            // Returns only rows with Enabled 1 and DeleteMark 0, read without change tracking, so
            // edits to the returned objects are not saved by a later SaveChangesAsync on this
            // context.
            return await Find().AsNoTracking().Where(t => t.Enabled == 1 && t.DeleteMark == 0).ToListAsync();
        }
    }
}
