/*
 * Maintains data item rows, which carry a parent id, code, name and several integer flags, through
 * the entity service base. Saves choose insert or update by whether Id is empty and stamp the
 * local time into CreateDate and ModifyDate before writing. A single row goes through the base
 * helpers, while a list is staged on the shared context and committed together. Deletion by one id
 * or many, and a paged listing filtered from a JSON condition string, make up the rest.
 */
using Jalrano.AdminApplication.Entity;
using Jalrano.AdminApplication.Infrastructure.Service;
using Jalrano.AdminApplication.Json;
using Jalrano.Models;
using Microsoft.EntityFrameworkCore;

namespace Jalrano.AdminApplication.DataItem
{
    public class DataItemService : BaseEntityService<DataItemEntity>, IService
    {
        public DataItemService(BaseDbContext dbContext) : base(dbContext)
        {
        }
        /// <summary>
        /// Null when no row has this Id.
        /// </summary>
        public async Task<DataItemEntity> GetEntity(string keyValue) => await Find().FirstOrDefaultAsync(t => t.Id == keyValue);
        public async Task<int> SaveForm(DataItemEntity entity)
        {
            // New rows get CreateDate and ModifyDate from two separate DateTime.Now reads;
            // existing rows only have ModifyDate refreshed, and their CreateDate is left as it is
            // on the entity.
            if (string.IsNullOrEmpty(entity.Id))
            {
                entity.CreateDate = DateTime.Now;
                entity.ModifyDate = DateTime.Now;
                return await AddAsync(entity);
            }
            entity.ModifyDate = DateTime.Now;
            return await UpdateAsync(entity);
        }
        /// <summary>
        /// Stamps and queues each item the same way as the single-row save, then commits them all
        /// in one SaveChangesAsync on the shared context, which also writes any other changes
        /// already tracked there.
        /// </summary>
        public async Task<int> SaveForm(List<DataItemEntity> list)
        {
            foreach (var item in list)
            {
                if (string.IsNullOrEmpty(item.Id))
                {
                    item.CreateDate = DateTime.Now;
                    item.ModifyDate = DateTime.Now;
                    await _context.AddAsync(item);
                }
                else
                {
                    item.ModifyDate = DateTime.Now;
                    _context.Update(item);
                }
            }
            return await _context.SaveChangesAsync();
        }
        public async Task<int> Remove(string id)
        {
            var deleEntity = await Find().FirstOrDefaultAsync(t => t.Id == id);
            // A missing row throws ArgumentNullException naming id instead of returning 0.
            ArgumentNullException.ThrowIfNull(deleEntity, nameof(id));
            return await RemoveAsync(deleEntity);
        }
        public async Task<int> Remove(List<string> ids)
        {
            // Unknown ids are ignored; when none match, the range removal is skipped and 0 is
            // returned.
            var removeList = await Find().Where(t => ids.Contains(t.Id)).ToListAsync();
            if (removeList.Count == 0)
                return 0;
            return await RemoveRangeAsync(removeList);
        }
        public async Task<QueryResult> GetPaginaList(Pagination pagination)
        {
            var iQuery = Find();
            if (!string.IsNullOrEmpty(pagination.ConditionJson) && pagination.ConditionJson != "")
            {
                // Exceptions here are swallowed: unparseable JSON yields the unfiltered listing,
                // and a failure partway keeps the filters added before it.
                try
                {
                    // Filters apply only for keys present and non-empty; parentId, itemCode,
                    // itemName, description and the user keys match by substring, while isTree,
                    // isNav, sortCode and deleteMark compare whole numbers for equality.
                    var pObj = pagination.ConditionJson.ToJObject();
                    if (pObj["parentId"] != null && !string.IsNullOrEmpty(pObj["parentId"].ToString()))
                    {
						iQuery=iQuery.Where(t => t.ParentId.Contains(pObj["parentId"].ToString()));
					}
                    if (pObj["itemCode"] != null && !string.IsNullOrEmpty(pObj["itemCode"].ToString()))
                    {
						iQuery=iQuery.Where(t => t.ItemCode.Contains(pObj["itemCode"].ToString()));
					}
                    if (pObj["itemName"] != null && !string.IsNullOrEmpty(pObj["itemName"].ToString()))
                    {
						iQuery=iQuery.Where(t => t.ItemName.Contains(pObj["itemName"].ToString()));
					}
                    if (pObj["isTree"] != null && !string.IsNullOrEmpty(pObj["isTree"].ToString()))
                    {
						iQuery=iQuery.Where(t => t.IsTree == pObj["isTree"].GetValue<int>());
					}
                    if (pObj["isNav"] != null && !string.IsNullOrEmpty(pObj["isNav"].ToString()))
                    {
						iQuery=iQuery.Where(t => t.IsNav == pObj["isNav"].GetValue<int>());
					}
                    if (pObj["sortCode"] != null && !string.IsNullOrEmpty(pObj["sortCode"].ToString()))
                    {
						iQuery=iQuery.Where(t => t.SortCode == pObj["sortCode"].GetValue<int>());
					}
                    if (pObj["deleteMark"] != null && !string.IsNullOrEmpty(pObj["deleteMark"].ToString()))
                    {
						iQuery=iQuery.Where(t => t.DeleteMark == pObj["deleteMark"].GetValue<int>());
					}
                    // The JSON key is enabledMark but the column filtered is Enabled, matching the
                    // EnabledMark-to-Enabled mapping in DataItemModel.
                    if (pObj["enabledMark"] != null && !string.IsNullOrEmpty(pObj["enabledMark"].ToString()))
                    {
						iQuery=iQuery.Where(t => t.Enabled == pObj["enabledMark"].GetValue<int>());
					}
                    if (pObj["description"] != null && !string.IsNullOrEmpty(pObj["description"].ToString()))
                    {
						iQuery=iQuery.Where(t => t.Description.Contains(pObj["description"].ToString()));
					}
                    if (pObj["createUserId"] != null && !string.IsNullOrEmpty(pObj["createUserId"].ToString()))
                    {
						iQuery=iQuery.Where(t => t.CreateUserId.Contains(pObj["createUserId"].ToString()));
					}
                    if (pObj["createUserName"] != null && !string.IsNullOrEmpty(pObj["createUserName"].ToString()))
                    {
						iQuery=iQuery.Where(t => t.CreateUserName.Contains(pObj["createUserName"].ToString()));
					}
                    if (pObj["modifyUserId"] != null && !string.IsNullOrEmpty(pObj["modifyUserId"].ToString()))
                    {
						iQuery=iQuery.Where(t => t.ModifyUserId.Contains(pObj["modifyUserId"].ToString()));
					}
                    if (pObj["modifyUserName"] != null && !string.IsNullOrEmpty(pObj["modifyUserName"].ToString()))
                    {
						iQuery=iQuery.Where(t => t.ModifyUserName.Contains(pObj["modifyUserName"].ToString()));
					}
                }
		        catch{}
            }
            // Counted after filtering and before paging, so Count is the total across all pages.
            int records = await iQuery.CountAsync();
            // Page is 1-based: Page 1 with Rows 15 skips nothing and takes 15; Page 4 skips 45 and
            // returns rows 46 to 60.
            iQuery = iQuery.Skip((pagination.Page - 1) * pagination.Rows).Take(pagination.Rows);
            var result = new QueryResult
            {
                Count = records,
                Data = await iQuery.ToListAsync()
            };
            return result;
        }
    }
}
