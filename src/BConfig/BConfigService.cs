/*
 * Manages key/value configuration rows through the entity service base: lookup by Id, lookup of a
 * value by its key name, insert-or-update by whether Id is empty, single and bulk deletion, and a
 * filtered, paged listing. The listing reads optional filters from a JSON condition string, counts
 * the matches, then returns one page of rows alongside that count.
 */
using Jalrano.AdminApplication.Entity;
using Jalrano.AdminApplication.Infrastructure.Service;
using Jalrano.AdminApplication.Json;
using Jalrano.Models;
using Microsoft.EntityFrameworkCore;

namespace Jalrano.AdminApplication.BConfig
{
    public class BConfigService : BaseEntityService<BConfigEntity>, IService
    {
        public BConfigService(BaseDbContext dbContext) : base(dbContext)
        {
        }
        public async Task<BConfigEntity> GetEntityAsync(string keyValue) => await Find().FirstOrDefaultAsync(t => t.Id == keyValue);
        /// <summary>
        /// Matches BName exactly, unlike the substring filter in the listing, and returns that
        /// row's BValues; with no match the null-conditional yields null, and if several rows share
        /// the key, the first one the database returns wins.
        /// </summary>
        public async Task<string> GetValue(string key) => (await (Find().Where(t => t.BName == key)).FirstOrDefaultAsync())?.BValues;
        public async Task<int> SaveForm(BConfigEntity entity)
        {
            // A null or empty Id means a new row to insert; otherwise the row goes to the update
            // helper.
            if (string.IsNullOrEmpty(entity.Id))
            {
                return await AddAsync(entity);
            }
            return await UpdateAsync(entity);
        }
        public async Task<int> Remove(string id)
        {
            var deleEntity = await Find().FirstOrDefaultAsync(t => t.Id == id);
            // A missing row throws ArgumentNullException naming id rather than returning 0.
            ArgumentNullException.ThrowIfNull(deleEntity, nameof(id));
            return await RemoveAsync(deleEntity);
        }
        public async Task<int> Remove(List<string> ids)
        {
            var removeList = await Find().Where(t => ids.Contains(t.Id)).ToListAsync();
            // Ids with no row are ignored; if none match, the range removal is skipped.
            if (removeList.Count == 0)
                return 0;
            return await RemoveRangeAsync(removeList);
        }
        public async Task<QueryResult> GetPaginaList(Pagination pagination)
        {
            var iQuery = Find();
            if (!string.IsNullOrEmpty(pagination.ConditionJson) && pagination.ConditionJson != "")
            {
                // Exceptions are swallowed, so unparseable JSON returns the unfiltered list and a
                // failure partway keeps the filters already added.
                try
                {
                    // Text keys match by substring and enabled by whole-number equality, each only
                    // when present and non-empty, so {"bGroup":"mail","enabled":1} keeps enabled
                    // rows whose BGroup contains mail.
                    var pObj = pagination.ConditionJson.ToJObject();
                    if (pObj["bName"] != null && !string.IsNullOrEmpty(pObj["bName"].ToString()))
                    {
						iQuery=iQuery.Where(t => t.BName.Contains(pObj["bName"].ToString()));
					}
                    if (pObj["bValues"] != null && !string.IsNullOrEmpty(pObj["bValues"].ToString()))
                    {
						iQuery=iQuery.Where(t => t.BValues.Contains(pObj["bValues"].ToString()));
					}
                    if (pObj["bMark"] != null && !string.IsNullOrEmpty(pObj["bMark"].ToString()))
                    {
						iQuery=iQuery.Where(t => t.BMark.Contains(pObj["bMark"].ToString()));
					}
                    if (pObj["bGroup"] != null && !string.IsNullOrEmpty(pObj["bGroup"].ToString()))
                    {
						iQuery=iQuery.Where(t => t.BGroup.Contains(pObj["bGroup"].ToString()));
					}
                    if (pObj["createUser"] != null && !string.IsNullOrEmpty(pObj["createUser"].ToString()))
                    {
						iQuery=iQuery.Where(t => t.CreateUser.Contains(pObj["createUser"].ToString()));
					}
                    if (pObj["modifyUser"] != null && !string.IsNullOrEmpty(pObj["modifyUser"].ToString()))
                    {
						iQuery=iQuery.Where(t => t.ModifyUser.Contains(pObj["modifyUser"].ToString()));
					}
                    if (pObj["enabled"] != null && !string.IsNullOrEmpty(pObj["enabled"].ToString()))
                    {
						iQuery=iQuery.Where(t => t.Enabled == pObj["enabled"].GetValue<int>());
					}
                }
		        catch{}
            }
            int records = await iQuery.CountAsync();
            // Page is 1-based: Page 2 with Rows 10 skips 10 rows and returns rows 11 to 20.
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
