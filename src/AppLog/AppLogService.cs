/*
 * Reads and writes application-log rows through the BaseEntityService helpers over a
 * BaseDbContext. Lookups and removals go by Id. Saves choose insert or update depending on whether
 * Id is empty. GetPaginaList, called by LogApplication, builds filters from a JSON condition
 * string, then counts and slices the filtered query.
 */
using Jalrano.AdminApplication.Entity;
using Jalrano.AdminApplication.Infrastructure.Service;
using Jalrano.AdminApplication.Extensions;
using Jalrano.AdminApplication.Json;
using Jalrano.Models;
using Microsoft.EntityFrameworkCore;
using System.Text.Json;
using System.Text.Json.Nodes;
using System.Threading.Tasks;

namespace Jalrano.AdminApplication.AppLog
{
    public class AppLogService : BaseEntityService<AppLogEntity>, IService
    {
        public AppLogService(BaseDbContext dbContext) : base(dbContext)
        {
        }

        public async Task<AppLogEntity> GetEntity(string keyValue)
        {
           return  await Find().Where(t => t.Id == keyValue).FirstOrDefaultAsync();
        }

        public async Task<int> SaveForm(AppLogEntity entity)
        {
            // A null or empty Id means a new row, so it is inserted. Any other Id is treated as an
            // existing row and updated.
            if (string.IsNullOrEmpty(entity.Id))
            {
                return await AddAsync(entity);
            }
            else
            {
                return await UpdateAsync(entity);
            }
        }

        public async Task<int> Remove(string id)
        {
            var entity = await Find().Where(t => t.Id == id).FirstOrDefaultAsync();
            // A missing row throws ArgumentNullException named after id instead of returning 0.
            ArgumentNullException.ThrowIfNull(entity, nameof(id));
            return await RemoveAsync(entity);
        }

        public async Task<int> Remove(List<string> ids)
        {
            var entitys = await Find().Where(t => ids.Contains(t.Id)).ToListAsync();
            // When no id matches, no remove call is made and 0 is returned.
            if (entitys.Count == 0)
            {
                return 0;
            }

            return await RemoveRangeAsync(entitys);
        }

        public async Task<QueryResult> GetPaginaList(Pagination pagination)
        {
            var query = Find();

            if (!string.IsNullOrEmpty(pagination.ConditionJson) && pagination.ConditionJson != "")
            {
                // Each key (application, key, logger, logged) is applied only when present and
                // non-empty. The first three become substring matches on Application, Message and
                // Logger, and all filters combine with AND.
                var keyword = pagination.ConditionJson.ToJObject();
                if (keyword["application"] != null && !string.IsNullOrEmpty(keyword["application"].ToString()))
                {
                    query = query.Where(t => t.Application.Contains(keyword["application"].ToString()));
                }
                if (keyword["key"] != null && !string.IsNullOrEmpty(keyword["key"].ToString()))
                {
                    query = query.Where(t => t.Message.Contains(keyword["key"].ToString()));
                }
                if (keyword["logger"] != null && !string.IsNullOrEmpty(keyword["logger"].ToString()))
                {
                    query = query.Where(t => t.Logger.Contains(keyword["logger"].ToString()));
                }
                if (keyword["logged"] != null && !string.IsNullOrEmpty(keyword["logged"].ToString()))
                {
                    var datetime = DataCommon.GetDate(keyword["logged"]);
                    var SDate = datetime.StartDate;
                    // The end is moved to the last second of its day, so a range whose EndDate is
                    // midnight on the 5th runs through 23:59:59 on the 5th.
                    var EDate = datetime.EndDate.AddDays(1).AddSeconds(-1);

                    query = query.Where(t => t.Logged >= SDate && t.Logged <= EDate);
                }
            }

            // The count is taken before Skip and Take, so Count is the total number of matching
            // rows, not the page size.
            var total = await query.CountAsync();

            // Pages are 1-based and sorted newest first. For example, Page 3 with Rows 20 skips 40
            // rows and takes the next 20.
            query = query.OrderByDescending(t => t.Logged).Skip((pagination.Page - 1) * pagination.Rows).Take(pagination.Rows);
            var result = new QueryResult();
            result.Count = total;
            result.Data = await query.ToListAsync();
            return result;
        }

    }
}
