/*
 * Serves the admin back office with queries over organization entities, built on the query that
 * the inherited Find() supplies. GetPaginaList narrows that query with optional filters read from
 * a JSON condition string. It then counts the matching rows and orders and slices them into one
 * page. GetList returns the whole Find() result without change tracking. The two methods share
 * nothing but the database context handed to the base class, and neither has to be called before
 * the other.
 */
using Jalrano.AdminApplication.Entity;
using Jalrano.AdminApplication.Infrastructure.Interface;
using Jalrano.AdminApplication.Json;
using Jalrano.Models;
using Microsoft.EntityFrameworkCore; 

namespace Jalrano.AdminApplication.Infrastructure.Service;
/// <summary>
/// 系统组织
/// </summary>
public class OrganizeService : BaseEntityService<OrganizeEntity>, IService
{
    public OrganizeService(BaseDbContext dbContext) : base(dbContext)
    {
    }

    #region 后台管理

    /// <summary>
    /// Returns one page of organizations plus the total number that match, so a client can render
    /// page links. Page is 1-based and Rows is the page size.
    /// </summary>
    public async Task<QueryResult> GetPaginaList(Pagination pagination)
    {
        // Each matching key below reassigns iQuery with another Where, so all supplied conditions
        // combine with AND before anything reaches the database.
        var iQuery = Find();
        // A null or empty ConditionJson skips filtering entirely, and the method pages over the
        // unfiltered query.
        if (!string.IsNullOrEmpty(pagination.ConditionJson) && pagination.ConditionJson != "")
        {
            // Anything thrown inside this block, such as from malformed JSON, is discarded.
            // Filters added before the throw stay on iQuery, and the method goes on to count and
            // page.
            try
            {
                var obj = JsonExtend.ToJObject(pagination.ConditionJson);
                // A key counts only when it is present and its text is non-empty, so a category
                // given as empty text adds no filter. The numeric keys category, layer, sortCode,
                // deleteMark and enabled match by equality through GetValue<int>(). All the other
                // keys match any value that contains the given text.
                if (obj["category"] != null && !string.IsNullOrEmpty(obj["category"].ToString()))
                    iQuery = iQuery.Where(t => t.Category == obj["category"].GetValue<int>());
                if (obj["parentId"] != null && !string.IsNullOrEmpty(obj["parentId"].ToString()))
                    iQuery = iQuery.Where(t => t.ParentId.Contains(obj["parentId"].ToString()));
                if (obj["enCode"] != null && !string.IsNullOrEmpty(obj["enCode"].ToString()))
                    iQuery = iQuery.Where(t => t.EnCode.Contains(obj["enCode"].ToString()));
                if (obj["shortName"] != null && !string.IsNullOrEmpty(obj["shortName"].ToString()))
                    iQuery = iQuery.Where(t => t.ShortName.Contains(obj["shortName"].ToString()));
                if (obj["fullName"] != null && !string.IsNullOrEmpty(obj["fullName"].ToString()))
                    iQuery = iQuery.Where(t => t.FullName.Contains(obj["fullName"].ToString()));
                if (obj["nature"] != null && !string.IsNullOrEmpty(obj["nature"].ToString()))
                    iQuery = iQuery.Where(t => t.Nature.Contains(obj["nature"].ToString()));
                if (obj["outerPhone"] != null && !string.IsNullOrEmpty(obj["outerPhone"].ToString()))
                    iQuery = iQuery.Where(t => t.OuterPhone.Contains(obj["outerPhone"].ToString()));
                if (obj["innerPhone"] != null && !string.IsNullOrEmpty(obj["innerPhone"].ToString()))
                    iQuery = iQuery.Where(t => t.InnerPhone.Contains(obj["innerPhone"].ToString()));
                if (obj["fax"] != null && !string.IsNullOrEmpty(obj["fax"].ToString()))
                    iQuery = iQuery.Where(t => t.Fax.Contains(obj["fax"].ToString()));
                if (obj["postalcode"] != null && !string.IsNullOrEmpty(obj["postalcode"].ToString()))
                    iQuery = iQuery.Where(t => t.Postalcode.Contains(obj["postalcode"].ToString()));
                if (obj["email"] != null && !string.IsNullOrEmpty(obj["email"].ToString()))
                    iQuery = iQuery.Where(t => t.Email.Contains(obj["email"].ToString()));
                if (obj["managerId"] != null && !string.IsNullOrEmpty(obj["managerId"].ToString()))
                    iQuery = iQuery.Where(t => t.ManagerId.Contains(obj["managerId"].ToString()));
                if (obj["manager"] != null && !string.IsNullOrEmpty(obj["manager"].ToString()))
                    iQuery = iQuery.Where(t => t.Manager.Contains(obj["manager"].ToString()));
                if (obj["provinceId"] != null && !string.IsNullOrEmpty(obj["provinceId"].ToString()))
                    iQuery = iQuery.Where(t => t.ProvinceId.Contains(obj["provinceId"].ToString()));
                if (obj["cityId"] != null && !string.IsNullOrEmpty(obj["cityId"].ToString()))
                    iQuery = iQuery.Where(t => t.CityId.Contains(obj["cityId"].ToString()));
                if (obj["countyId"] != null && !string.IsNullOrEmpty(obj["countyId"].ToString()))
                    iQuery = iQuery.Where(t => t.CountyId.Contains(obj["countyId"].ToString()));
                if (obj["address"] != null && !string.IsNullOrEmpty(obj["address"].ToString()))
                    iQuery = iQuery.Where(t => t.Address.Contains(obj["address"].ToString()));
                if (obj["webAddress"] != null && !string.IsNullOrEmpty(obj["webAddress"].ToString()))
                    iQuery = iQuery.Where(t => t.WebAddress.Contains(obj["webAddress"].ToString()));
                if (obj["businessScope"] != null && !string.IsNullOrEmpty(obj["businessScope"].ToString()))
                    iQuery = iQuery.Where(t => t.BusinessScope.Contains(obj["businessScope"].ToString()));
                if (obj["layer"] != null && !string.IsNullOrEmpty(obj["layer"].ToString()))
                    iQuery = iQuery.Where(t => t.Layer == obj["layer"].GetValue<int>());
                if (obj["sortCode"] != null && !string.IsNullOrEmpty(obj["sortCode"].ToString()))
                    iQuery = iQuery.Where(t => t.SortCode == obj["sortCode"].GetValue<int>());
                if (obj["deleteMark"] != null && !string.IsNullOrEmpty(obj["deleteMark"].ToString()))
                    iQuery = iQuery.Where(t => t.DeleteMark == obj["deleteMark"].GetValue<int>());
                if (obj["enabled"] != null && !string.IsNullOrEmpty(obj["enabled"].ToString()))
                    iQuery = iQuery.Where(t => t.Enabled == obj["enabled"].GetValue<int>());
                if (obj["description"] != null && !string.IsNullOrEmpty(obj["description"].ToString()))
                    iQuery = iQuery.Where(t => t.Description.Contains(obj["description"].ToString()));
                if (obj["createUserId"] != null && !string.IsNullOrEmpty(obj["createUserId"].ToString()))
                    iQuery = iQuery.Where(t => t.CreateUserId.Contains(obj["createUserId"].ToString()));
                if (obj["createUserName"] != null && !string.IsNullOrEmpty(obj["createUserName"].ToString()))
                    iQuery = iQuery.Where(t => t.CreateUserName.Contains(obj["createUserName"].ToString()));
                if (obj["modifyUserId"] != null && !string.IsNullOrEmpty(obj["modifyUserId"].ToString()))
                    iQuery = iQuery.Where(t => t.ModifyUserId.Contains(obj["modifyUserId"].ToString()));
                if (obj["modifyUserName"] != null && !string.IsNullOrEmpty(obj["modifyUserName"].ToString()))
                    iQuery = iQuery.Where(t => t.ModifyUserName.Contains(obj["modifyUserName"].ToString()));
            }
            catch
            {
            }
        }
        // Counted before ordering and paging, so Count is the total of all filtered rows, not the
        // size of the returned page.
        var count = await iQuery.CountAsync();
        // Skip is (Page - 1) * Rows: with Page 3 and Rows 20 it skips 40 rows and returns rows 41
        // to 60. Sorting by SortCode and then Id gives rows with equal SortCode a fixed order,
        // which keeps page boundaries stable while the data does not change.
        iQuery = iQuery.OrderBy(t => t.SortCode).ThenBy(t => t.Id).Skip((pagination.Page - 1) * pagination.Rows).Take(pagination.Rows);
        return new QueryResult
        {
            Data = await iQuery.ToListAsync(),
            Count = count
        };
    }

    /// <summary>
    /// 获取组织列表
    /// </summary>
    /// <returns></returns>
    public async Task<List<OrganizeEntity>> GetList()
    {
        // AsNoTracking returns entities the context does not track, so edits made to them are not
        // saved by SaveChanges unless they are attached again.
        return await Find().AsNoTracking().ToListAsync();
    }

    #endregion
}
