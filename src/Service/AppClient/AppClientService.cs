/*
 * Stores and queries app-client records through the BaseEntityService helpers and its _context.
 * Saves choose insert or update depending on whether Id is empty, and stamp CreateDate only on
 * insert. The list overload stages every change and commits them with one SaveChangesAsync. GetKey
 * is the lookup AppClientApplication.Verify uses to find a client by app key.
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

namespace Jalrano.AdminApplication.Service.AppClient
{
    public class AppClientService : BaseEntityService<AppClientEntity>, IService
    {
        public AppClientService(BaseDbContext context) : base(context)
        {
        }

        /// <summary> 获取应用客户端信息 </summary>
        /// <param name="keyValue"></param>
        /// <returns></returns>
        public async Task<AppClientEntity> GetEntity(string keyValue)
        {
            return await Find().Where(t => t.Id == keyValue).FirstOrDefaultAsync();
        }

        /// <summary> 保存表单（新增、修改）  </summary>
        /// <param name="entity">应用客户端实体</param>
        public async Task<int> SaveForm(AppClientEntity entity)
        {
            if (string.IsNullOrEmpty(entity.Id))
            {
                // CreateDate is set only for new rows, so an update keeps whatever value the
                // entity carries.
                entity.CreateDate = DateTime.Now;
                return await AddAsync(entity);
            }
            else
            {
                return await UpdateAsync(entity);
            }
        }

        public async Task<int> SaveForm(List<AppClientEntity> list)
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
            // Nothing is written until this call, so the count covers every insert and update in
            // the list. An empty list stages nothing and returns 0.
            return await _context.SaveChangesAsync();
        }

        public async Task<int> Remove(string id)
        {
            var entity = await Find().Where(t => t.Id == id).FirstOrDefaultAsync();
            // A missing row throws ArgumentNullException named after id.
            ArgumentNullException.ThrowIfNull(entity, nameof(id));
            return await RemoveAsync(entity);
        }

        public async Task<int> Remove(List<string> ids)
        {
            // An empty ids list or no matches returns 0 without calling RemoveRangeAsync.
            var entitys = await Find().Where(t => ids.Contains(t.Id)).ToListAsync();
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
                try
                {
                    pagination.ConditionJson.ToJObject();
                }
                catch
                {
                }
            }

            // The total is counted before paging, so it reflects every row the query selects.
            var total = await query.CountAsync();

            // Pages are 1-based, so Page 2 with Rows 10 skips 10 rows and takes 10. No OrderBy is
            // applied before Skip.
            query = query.Skip((pagination.Page - 1) * pagination.Rows).Take(pagination.Rows);
            var result = new QueryResult();
            result.Count = total;
            result.Data = await query.ToListAsync();
            return result;
        }


        public async Task<AppClientEntity> GetKey(string appKey)
        {
            // FirstOrDefaultAsync yields null for an unknown key, which Verify turns into an
            // ArgumentNullException.
            return await Find().Where(t => t.AppKey == appKey).FirstOrDefaultAsync();
        }

    }
}
