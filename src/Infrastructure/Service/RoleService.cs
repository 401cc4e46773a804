/*
 * Provides admin queries over role entities: a filtered, counted page of roles driven by a JSON
 * condition string, and the roles that belong to one organization. Both start from the inherited
 * Find() query and use the database context passed to the base class.
 */
using Jalrano.AdminApplication.Entity;
using Jalrano.AdminApplication.Infrastructure.Interface;
using Jalrano.AdminApplication.Json;
using Microsoft.EntityFrameworkCore;

namespace Jalrano.AdminApplication.Infrastructure.Service;

/// <summary>
/// 系统角色
/// </summary>
public class RoleService : BaseEntityService<RoleEntity>, IService
{
    public RoleService(BaseDbContext dbContext) : base(dbContext)
    {
    }

    #region  后台管理

    /// <summary>
    /// Returns one page of roles and the total matching count. Page is 1-based, so Page 2 with Rows
    /// 10 skips 10 rows and takes the next 10.
    /// </summary>
    public async Task<Jalrano.Models.QueryResult> GetPaginaList(Jalrano.Models.Pagination pagination)
    {
        var iQuery = Find();
        if (!string.IsNullOrEmpty(pagination.ConditionJson) && pagination.ConditionJson != "")
        {
            // Parsing is not wrapped in a try block here, so an exception from ToJObject or from a
            // key check reaches the caller instead of being ignored.
            var obj = JsonExtend.ToJObject(pagination.ConditionJson);
            // organizeId is a substring match on this path, whereas GetOrganize compares
            // OrganizeId exactly. Each present, non-empty key adds one more AND condition.
            // category, isPublic, deleteMark and enabled compare as integers.
            if (obj["organizeId"] != null && !string.IsNullOrEmpty(obj["organizeId"].ToString()))
                iQuery = iQuery.Where(t => t.OrganizeId.Contains(obj["organizeId"].ToString()));
            if (obj["category"] != null && !string.IsNullOrEmpty(obj["category"].ToString()))
                iQuery = iQuery.Where(t => t.Category == obj["category"].GetValue<int>());
            if (obj["enCode"] != null && !string.IsNullOrEmpty(obj["enCode"].ToString()))
                iQuery = iQuery.Where(t => t.EnCode.Contains(obj["enCode"].ToString()));
            if (obj["fullName"] != null && !string.IsNullOrEmpty(obj["fullName"].ToString()))
                iQuery = iQuery.Where(t => t.FullName.Contains(obj["fullName"].ToString()));
            if (obj["isPublic"] != null && !string.IsNullOrEmpty(obj["isPublic"].ToString()))
                iQuery = iQuery.Where(t => t.IsPublic == obj["isPublic"].GetValue<int>());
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
        // Taken before paging, so Count covers every filtered row.
        var count = await iQuery.CountAsync();
        // Only ModifyDate sets the order here, not SortCode and Id as in the other list queries,
        // so rows that share a ModifyDate have no defined order relative to each other.
        iQuery = iQuery.OrderBy(t => t.ModifyDate).Skip((pagination.Page - 1) * pagination.Rows).Take(pagination.Rows);
        return new Jalrano.Models.QueryResult
        {
            Data = await iQuery.ToListAsync(),
            Count = count
        };
    }

    /// <summary>
    /// 获取角色列表
    /// </summary>
    /// <param name="orgId"></param>
    /// <returns></returns>
    public async Task<List<RoleEntity>> GetOrganize(string orgId)
	{
		// Matches OrganizeId exactly and reads without change tracking. An orgId with no roles
		// yields an empty list.
		return await Find().AsNoTracking().Where(t => t.OrganizeId == orgId).ToListAsync();
	}

	#endregion
}
