/*
 * Serves user records for the admin back office: a paged, filtered user list and a password-change
 * save. GetPaginaList narrows the user query with optional substring filters read from the
 * pagination's JSON condition. It counts the matching rows, then returns one page with the newest
 * users first. Both methods reach the database through the inherited Find and SaveForm.
 */
using Jalrano.AdminApplication.Entity;
using Jalrano.AdminApplication.Infrastructure.Interface;
using Jalrano.AdminApplication.Json;
using Jalrano.Models;
using Microsoft.EntityFrameworkCore;
using System;
using System.Linq;
using System.Threading.Tasks;

namespace Jalrano.AdminApplication.Infrastructure.Service
{
    public class BaseUserService : BaseEntityService<BaseUserEntity>, IService
    {
        public BaseUserService(BaseDbContext dbContext) : base(dbContext)
        {
        }

        /// <summary>
        /// keyValue must match an existing user's Id; when none matches, entity is null and the
        /// next line throws before anything is saved.
        /// </summary>
        public async Task<int> RevisePassword(string keyValue)
        {
            var entity = await Find().Where(t => t.Id == keyValue).FirstOrDefaultAsync();
            entity.Id = keyValue;
            return await SaveForm(entity);
        }

        public async Task<QueryResult> GetPaginaList(Pagination pagination)
        {
            #region 查询过滤
            IQueryable<BaseUserEntity> data = Find();
            // Filters apply only when ConditionJson has text; otherwise every user is counted and
            // paged.
            if (!string.IsNullOrEmpty(pagination.ConditionJson) && pagination.ConditionJson != "")
            {
                // Any parse or lookup error is swallowed, so a malformed condition still returns a
                // page, keeping whichever filters were added before the error.
                try
                {
                    var search = pagination.ConditionJson.ToJObject();
                    // Each recognised key adds a Contains (substring) filter only when it is
                    // present and non-empty; keys combine with AND, and unknown keys are ignored.
                    if (search["encode"] != null)
                    {
                        if (!string.IsNullOrEmpty(search["encode"]?.ToString()))
                        {
                            data = data.Where(t => t.EnCode.Contains(search["encode"].ToString()));
                        }
                    }
                    if (search["account"] != null && !string.IsNullOrEmpty(search["account"].ToString()))
                    {
                        data = data.Where(t => t.Account.Contains(search["account"].ToString()));
                    }
                    if (search["password"] != null && !string.IsNullOrEmpty(search["password"].ToString()))
                    {
                        data = data.Where(t => t.Password.Contains(search["password"].ToString()));
                    }
                    if (search["secretkey"] != null && !string.IsNullOrEmpty(search["secretkey"].ToString()))
                    {
                        data = data.Where(t => t.Secretkey.Contains(search["secretkey"].ToString()));
                    }
                    if (search["fullName"] != null && !string.IsNullOrEmpty(search["fullName"].ToString()))
                    {
                        data = data.Where(t => t.FullName.Contains(search["fullName"].ToString()));
                    }
                }
                catch
                {
                }
            }
            #endregion

            // Counted after filtering but before paging, so Count is the total of matching users,
            // not the page size.
            var count = data.Count();
            // Page is 1-based: Page 3 with Rows 20 skips 40 rows and takes the next 20, newest
            // CreateDate first.
            data = data.OrderByDescending(t => t.CreateDate).Skip((pagination.Page - 1) * pagination.Rows).Take(pagination.Rows);
            QueryResult queryResult = new QueryResult
            {
                Count = count,
                Data = await data.ToListAsync()
            };
            return queryResult;
        }
    }
}
