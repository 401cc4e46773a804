/*
 * Stores, deletes and pages authorization rows, each holding category, object, item type, item and
 * creator fields, through the entity service base. A null or empty Id means the row is new and is
 * inserted; any other Id is treated as an existing row to update. The list save stages every row
 * on the shared context and writes them all with one SaveChangesAsync call. The paged query starts
 * from Find(), narrows it with optional filters read from a JSON condition string, counts the
 * matches, then cuts out one page.
 */
using Jalrano.AdminApplication.Entity;
using Jalrano.AdminApplication.Infrastructure.Service;
using Jalrano.AdminApplication.Json;
using Jalrano.Models;
using Microsoft.EntityFrameworkCore;

namespace Jalrano.AdminApplication.Authorize
{
    public class AuthorizeService : BaseEntityService<AuthorizeEntity>, IService
    {
        public AuthorizeService(BaseDbContext dbContext) : base(dbContext)
        {
        }
        /// <summary>
        /// Returns null when no row has this Id, so callers must check the result.
        /// </summary>
        public async Task<AuthorizeEntity> GetEntity(string keyValue) => await Find().FirstOrDefaultAsync(t => t.Id == keyValue);
        public async Task<int> SaveForm(AuthorizeEntity entity)
        {
            if (string.IsNullOrEmpty(entity.Id))
            {
                return await AddAsync(entity);
            }
            return await UpdateAsync(entity);
        }
        /// <summary>
        /// New rows get the local time as CreateDate and are queued as inserts, the rest as
        /// updates, and one save commits them all; that save also writes any other changes already
        /// tracked on the shared context, and an empty list writes only those.
        /// </summary>
        public async Task<int> SaveForm(List<AuthorizeEntity> list)
        {
            foreach (var item in list)
            {
                if (string.IsNullOrEmpty(item.Id))
                {
                    item.CreateDate = DateTime.Now;
                    await _context.AddAsync(item);
                }
                else
                {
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
            // Ids with no matching row are ignored; when none match, the range removal is skipped
            // and 0 is returned.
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
                // Exceptions in this block are swallowed: unparseable JSON leaves the query
                // unfiltered, and a failure partway keeps the filters added before it.
                try
                {
                    // Each key is applied only when present and non-empty; text keys match by
                    // substring and numeric keys by equality, so {"category":2,"itemId":"ab"}
                    // keeps rows with Category 2 whose ItemId contains ab.
                    var pObj = pagination.ConditionJson.ToJObject();
                    if (pObj["category"] != null && !string.IsNullOrEmpty(pObj["category"].ToString()))
                    {
						iQuery=iQuery.Where(t => t.Category == pObj["category"].GetValue<int>());
					}
                    if (pObj["objectId"] != null && !string.IsNullOrEmpty(pObj["objectId"].ToString()))
                    {
						iQuery=iQuery.Where(t => t.ObjectId.Contains(pObj["objectId"].ToString()));
					}
                    if (pObj["itemType"] != null && !string.IsNullOrEmpty(pObj["itemType"].ToString()))
                    {
						iQuery=iQuery.Where(t => t.ItemType == pObj["itemType"].GetValue<int>());
					}
                    if (pObj["itemId"] != null && !string.IsNullOrEmpty(pObj["itemId"].ToString()))
                    {
						iQuery=iQuery.Where(t => t.ItemId.Contains(pObj["itemId"].ToString()));
					}
                    if (pObj["sortCode"] != null && !string.IsNullOrEmpty(pObj["sortCode"].ToString()))
                    {
						iQuery=iQuery.Where(t => t.SortCode == pObj["sortCode"].GetValue<int>());
					}
                    if (pObj["createUserId"] != null && !string.IsNullOrEmpty(pObj["createUserId"].ToString()))
                    {
						iQuery=iQuery.Where(t => t.CreateUserId.Contains(pObj["createUserId"].ToString()));
					}
                    if (pObj["createUserName"] != null && !string.IsNullOrEmpty(pObj["createUserName"].ToString()))
                    {
						iQuery=iQuery.Where(t => t.CreateUserName.Contains(pObj["createUserName"].ToString()));
					}
                }
		        catch{}
            }
            // Counted after filtering but before paging, so Count is the total across all pages.
            int records = await iQuery.CountAsync();
            // Page is 1-based: Page 3 with Rows 20 skips 40 rows and returns rows 41 to 60.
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
