/*
 * Provides lookup, create, update, delete and paged search for organization records on top of a
 * generic entity service bound to a database context. Single saves and deletes go through
 * base-class helpers. The batch save stages every entity on the shared context and commits them
 * with one SaveChangesAsync call. The paged search turns an optional JSON condition string into
 * chained filters, counts the matches, then orders and slices one page.
 */
using Jalrano.AdminApplication.Entity;
using Jalrano.AdminApplication.Infrastructure.Service;
using Jalrano.AdminApplication.Json;
using Jalrano.Models;
using Microsoft.EntityFrameworkCore;

namespace Jalrano.AdminApplication.Organize
{
    /// <summary>
    /// Gets its query and persistence helpers (Find, AddAsync, UpdateAsync, RemoveAsync,
    /// RemoveRangeAsync) and the _context field from BaseEntityService for OrganizeEntity.
    /// </summary>
    public class OrganizeService : BaseEntityService<OrganizeEntity>, IService
    {
        /// <summary>
        /// The context is handed to the base class, and every query and save in this service goes
        /// through it.
        /// </summary>
        public OrganizeService(BaseDbContext dbContext) : base(dbContext)
        {
        }

        public async Task<OrganizeEntity> GetEntity(string keyValue)
        {
            // Returns null rather than throwing when no record has the given Id, so callers must
            // check the result before using it.
            return await this.Find().FirstOrDefaultAsync(t => t.Id == keyValue);
        }
        /// <summary>
        /// 单表
        /// </summary>
        /// <param name="entity"></param>
        /// <returns></returns>
        public async Task<int> SaveForm(OrganizeEntity entity)
        {
            // A null or empty Id marks a new record. Any other Id is treated as an existing row
            // and passed to the update helper without checking that the row exists.
            if (string.IsNullOrEmpty(entity.Id))
            {
                return await this.AddAsync(entity);
            }
            else
            {
                return await this.UpdateAsync(entity);
            }
        }
        /// <summary>
        /// 批量保存
        /// </summary>
        /// <param name="list"></param>
        /// <returns></returns>
        public async Task<int> SaveForm(List<OrganizeEntity> list)
        {
            // Entities are only staged inside this loop. Nothing reaches the database until the
            // single SaveChangesAsync after it, so the whole list is committed together.
            foreach (var entity in list)
            {
                if (string.IsNullOrEmpty(entity.Id))
                {
                    // New records are stamped with local server time. The Id is left as supplied,
                    // so any key generation happens outside this loop.
                    entity.CreateDate = System.DateTime.Now;
                    await this._context.AddAsync(entity);
                }
                else
                {
                    // Updates stamp only ModifyDate. CreateDate is written back exactly as the
                    // caller supplied it on the entity.
                    entity.ModifyDate = System.DateTime.Now;
                    this._context.Update(entity);
                }
            }
            // Returns the number of state entries EF Core wrote. For example, two new entities and
            // one updated entity with no related changes give 3.
            return await this._context.SaveChangesAsync();
        }
        /// <summary>
        /// 删除
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public async Task<int> Remove(string id)
        {
            var entity = await this.Find().FirstOrDefaultAsync(t => t.Id == id);
            // When no record matches, this throws ArgumentNullException naming the id parameter
            // instead of returning 0.
            ArgumentNullException.ThrowIfNull(entity, nameof(id));
            return await this.RemoveAsync(entity);
        }
        public async Task<int> Remove(List<string> ids)
        {
            // Ids with no matching row are skipped silently. A repeated id still yields its row
            // only once, because the filter is a membership test.
            var entitys = await this.Find().Where(t => ids.Contains(t.Id)).ToListAsync();
            // When nothing matched, the method returns 0 without calling the base remove helper.
            if (entitys.Count == 0)
            {
                return 0;
            }
            return await this.RemoveRangeAsync(entitys);
        }

        public async Task<QueryResult> GetPaginaList(Pagination pagination)
        {
            // This is the starting query. With no conditions, the count and the page cover every
            // row Find yields.
            var iQuery = this.Find();
            // The condition JSON is optional. A null or empty string skips all filtering.
            if (!string.IsNullOrEmpty(pagination.ConditionJson) && pagination.ConditionJson != "")
            {
                // Any exception thrown in this block is swallowed by the empty catch below. The
                // search then runs with whichever filters were added before the exception.
                try
                {
                    var conditionJson = pagination.ConditionJson.ToJObject();

                    // Each key is applied only when it is present and its text is non-empty.
                    // Integer keys such as category filter by equality, and the chained Where
                    // calls combine as AND.
                    if (conditionJson["category"] != null && !string.IsNullOrEmpty(conditionJson["category"].ToString()))
                    {
                        iQuery = iQuery.Where(t => t.Category == conditionJson["category"].GetValue<int>());
                    }
                    if (conditionJson["parentId"] != null && !string.IsNullOrEmpty(conditionJson["parentId"].ToString()))
                    {
                        // String keys match by substring, so a parentId of "12" also matches a
                        // ParentId of "112".
                        iQuery = iQuery.Where(t => t.ParentId.Contains(conditionJson["parentId"].ToString()));
                    }
                    if (conditionJson["enCode"] != null && !string.IsNullOrEmpty(conditionJson["enCode"].ToString()))
                    {
                        iQuery = iQuery.Where(t => t.EnCode.Contains(conditionJson["enCode"].ToString()));
                    }
                    if (conditionJson["shortName"] != null && !string.IsNullOrEmpty(conditionJson["shortName"].ToString()))
                    {
                        iQuery = iQuery.Where(t => t.ShortName.Contains(conditionJson["shortName"].ToString()));
                    }
                    if (conditionJson["fullName"] != null && !string.IsNullOrEmpty(conditionJson["fullName"].ToString()))
                    {
                        iQuery = iQuery.Where(t => t.FullName.Contains(conditionJson["fullName"].ToString()));
                    }
                    if (conditionJson["nature"] != null && !string.IsNullOrEmpty(conditionJson["nature"].ToString()))
                    {
                        iQuery = iQuery.Where(t => t.Nature.Contains(conditionJson["nature"].ToString()));
                    }
                    if (conditionJson["outerPhone"] != null && !string.IsNullOrEmpty(conditionJson["outerPhone"].ToString()))
                    {
                        iQuery = iQuery.Where(t => t.OuterPhone.Contains(conditionJson["outerPhone"].ToString()));
                    }
                    if (conditionJson["innerPhone"] != null && !string.IsNullOrEmpty(conditionJson["innerPhone"].ToString()))
                    {
                        iQuery = iQuery.Where(t => t.InnerPhone.Contains(conditionJson["innerPhone"].ToString()));
                    }
                    if (conditionJson["fax"] != null && !string.IsNullOrEmpty(conditionJson["fax"].ToString()))
                    {
                        iQuery = iQuery.Where(t => t.Fax.Contains(conditionJson["fax"].ToString()));
                    }
                    if (conditionJson["postalcode"] != null && !string.IsNullOrEmpty(conditionJson["postalcode"].ToString()))
                    {
                        iQuery = iQuery.Where(t => t.Postalcode.Contains(conditionJson["postalcode"].ToString()));
                    }
                    if (conditionJson["email"] != null && !string.IsNullOrEmpty(conditionJson["email"].ToString()))
                    {
                        iQuery = iQuery.Where(t => t.Email.Contains(conditionJson["email"].ToString()));
                    }
                    if (conditionJson["managerId"] != null && !string.IsNullOrEmpty(conditionJson["managerId"].ToString()))
                    {
                        iQuery = iQuery.Where(t => t.ManagerId.Contains(conditionJson["managerId"].ToString()));
                    }
                    if (conditionJson["manager"] != null && !string.IsNullOrEmpty(conditionJson["manager"].ToString()))
                    {
                        iQuery = iQuery.Where(t => t.Manager.Contains(conditionJson["manager"].ToString()));
                    }
                    if (conditionJson["provinceId"] != null && !string.IsNullOrEmpty(conditionJson["provinceId"].ToString()))
                    {
                        iQuery = iQuery.Where(t => t.ProvinceId.Contains(conditionJson["provinceId"].ToString()));
                    }
                    if (conditionJson["cityId"] != null && !string.IsNullOrEmpty(conditionJson["cityId"].ToString()))
                    {
                        iQuery = iQuery.Where(t => t.CityId.Contains(conditionJson["cityId"].ToString()));
                    }
                    if (conditionJson["countyId"] != null && !string.IsNullOrEmpty(conditionJson["countyId"].ToString()))
                    {
                        iQuery = iQuery.Where(t => t.CountyId.Contains(conditionJson["countyId"].ToString()));
                    }
                    if (conditionJson["address"] != null && !string.IsNullOrEmpty(conditionJson["address"].ToString()))
                    {
                        iQuery = iQuery.Where(t => t.Address.Contains(conditionJson["address"].ToString()));
                    }
                    if (conditionJson["webAddress"] != null && !string.IsNullOrEmpty(conditionJson["webAddress"].ToString()))
                    {
                        iQuery = iQuery.Where(t => t.WebAddress.Contains(conditionJson["webAddress"].ToString()));
                    }
                    if (conditionJson["businessScope"] != null && !string.IsNullOrEmpty(conditionJson["businessScope"].ToString()))
                    {
                        iQuery = iQuery.Where(t => t.BusinessScope.Contains(conditionJson["businessScope"].ToString()));
                    }
                    if (conditionJson["layer"] != null && !string.IsNullOrEmpty(conditionJson["layer"].ToString()))
                    {
                        // Like category, layer filters by exact integer equality rather than by
                        // substring.
                        iQuery = iQuery.Where(t => t.Layer == conditionJson["layer"].GetValue<int>());
                    }
                    if (conditionJson["sortCode"] != null && !string.IsNullOrEmpty(conditionJson["sortCode"].ToString()))
                    {
                        // The sortCode condition filters on the same column used below to order
                        // the page.
                        iQuery = iQuery.Where(t => t.SortCode == conditionJson["sortCode"].GetValue<int>());
                    }
                    if (conditionJson["deleteMark"] != null && !string.IsNullOrEmpty(conditionJson["deleteMark"].ToString()))
                    {
                        iQuery = iQuery.Where(t => t.DeleteMark == conditionJson["deleteMark"].GetValue<int>());
                    }
                    if (conditionJson["enabledMark"] != null && !string.IsNullOrEmpty(conditionJson["enabledMark"].ToString()))
                    {
                        // The JSON key is enabledMark, but it filters the Enabled property, so
                        // clients must send that key name.
                        iQuery = iQuery.Where(t => t.Enabled == conditionJson["enabledMark"].GetValue<int>());
                    }
                    if (conditionJson["description"] != null && !string.IsNullOrEmpty(conditionJson["description"].ToString()))
                    {
                        iQuery = iQuery.Where(t => t.Description.Contains(conditionJson["description"].ToString()));
                    }
                    if (conditionJson["createUserId"] != null && !string.IsNullOrEmpty(conditionJson["createUserId"].ToString()))
                    {
                        iQuery = iQuery.Where(t => t.CreateUserId.Contains(conditionJson["createUserId"].ToString()));
                    }
                    if (conditionJson["createUserName"] != null && !string.IsNullOrEmpty(conditionJson["createUserName"].ToString()))
                    {
                        iQuery = iQuery.Where(t => t.CreateUserName.Contains(conditionJson["createUserName"].ToString()));
                    }
                    if (conditionJson["modifyUserId"] != null && !string.IsNullOrEmpty(conditionJson["modifyUserId"].ToString()))
                    {
                        iQuery = iQuery.Where(t => t.ModifyUserId.Contains(conditionJson["modifyUserId"].ToString()));
                    }
                    if (conditionJson["modifyUserName"] != null && !string.IsNullOrEmpty(conditionJson["modifyUserName"].ToString()))
                    {
                        iQuery = iQuery.Where(t => t.ModifyUserName.Contains(conditionJson["modifyUserName"].ToString()));
                    }

                }
                catch
                {

                }
            }
            // The count is taken before ordering and paging, so it is the total number of rows
            // matching the filters, not the page size.
            var Count = await iQuery.CountAsync();
            // Page is 1-based: Page 3 with Rows 20 skips 40 rows and takes 20. Ordering by
            // SortCode and then Id keeps page boundaries stable when SortCode values tie.
            iQuery = iQuery.OrderBy(t => t.SortCode).ThenBy(t => t.Id).Skip(((pagination.Page - 1) * pagination.Rows)).Take(pagination.Rows);
            // The result pairs the total match count with the rows of the requested page, so a
            // client can work out the page count itself.
            var result = new QueryResult()
            {
                Count = Count,
                Data = await iQuery.ToListAsync()
            };
            return result;
        }
    }
}
