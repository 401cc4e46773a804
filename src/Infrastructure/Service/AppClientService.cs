/*
 * Serves paged lists of AppClientEntity rows and looks up a single client by its AppKey. Both are
 * built on the tracked query returned by the shared base service's Find.
 */
using Jalrano.AdminApplication.Entity;
using Jalrano.AdminApplication.Infrastructure.Interface;
using Jalrano.AdminApplication.Json;
using Jalrano.Models;
using Microsoft.EntityFrameworkCore;

namespace Jalrano.AdminApplication.Infrastructure.Service
{
    public class AppClientService : BaseEntityService<AppClientEntity>, IService
    {
        public AppClientService(BaseDbContext context) : base(context)
        {

        }
        /// <summary>
        /// 获取数据
        /// </summary>
        /// <param name="pagination">分页对象</param>
        public async Task<QueryResult> GetPaginaList(Pagination pagination)
        {
            var iQuery = Find();
            if (!string.IsNullOrEmpty(pagination.ConditionJson) && pagination.ConditionJson != "")
            {
                try
                {
                    var jwhere = pagination.ConditionJson.ToJObject();
                }
                catch { }
            }
            // The count runs before paging, so it is the total number of rows, not the size of the
            // returned page.
            var count = await iQuery.CountAsync();
            // Page is 1-based: Page 3 with Rows 10 skips 20 rows and takes the next 10.
            iQuery = iQuery.Skip((pagination.Page - 1) * pagination.Rows).Take(pagination.Rows);
            var result = new QueryResult
            {
                Count = count,
                Data = await iQuery.ToListAsync()
            };
            return result;
        }
        /// <summary>
        /// 根据密钥获取应用信息
        /// </summary>
        /// <param name="appKey"></param>
        /// <returns></returns>
        public async Task<AppClientEntity> GetKey(string appKey)
        {
            // Returns null when no client has that AppKey; the comparison runs in the database, so
            // case sensitivity follows its collation.
            return await Find().FirstOrDefaultAsync(t => t.AppKey == appKey);
        }
    }
}
