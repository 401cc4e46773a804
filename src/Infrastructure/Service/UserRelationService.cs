/*
 * Supplies a paged, filtered admin listing of user relation entities. It follows the same
 * count-then-page flow as the other services built on the inherited Find() query.
 */
using Jalrano.AdminApplication.Entity;
using Jalrano.AdminApplication.Infrastructure.Interface;
using Jalrano.AdminApplication.Json;
using Microsoft.EntityFrameworkCore;

namespace Jalrano.AdminApplication.Infrastructure.Service;

/// <summary>
/// 系统用户关系
/// </summary>
public class UserRelationService : BaseEntityService<UserRelationEntity>, IService
{
    public UserRelationService(BaseDbContext dbContext) : base(dbContext)
    {
    }

    #region  后台管理
    public async Task<Jalrano.Models.QueryResult> GetPaginaList(Jalrano.Models.Pagination pagination)
    {
        var iQuery = Find();
        // Filters come from the optional JSON in ConditionJson. userId, objectId and the creator
        // fields match as substrings, category matches by integer equality, and all of them
        // combine with AND.
        if (!string.IsNullOrEmpty(pagination.ConditionJson) && pagination.ConditionJson != "")
        {
            // Exceptions thrown inside this block are discarded, leaving whatever filters were
            // added before the throw.
            try
            {
                var obj = JsonExtend.ToJObject(pagination.ConditionJson);
                if (obj["userId"] != null && !string.IsNullOrEmpty(obj["userId"].ToString()))
                    iQuery = iQuery.Where(t => t.UserId.Contains(obj["userId"].ToString()));
                if (obj["category"] != null && !string.IsNullOrEmpty(obj["category"].ToString()))
                    iQuery = iQuery.Where(t => t.Category == obj["category"].GetValue<int>());
                if (obj["objectId"] != null && !string.IsNullOrEmpty(obj["objectId"].ToString()))
                    iQuery = iQuery.Where(t => t.ObjectId.Contains(obj["objectId"].ToString()));
                if (obj["createUserId"] != null && !string.IsNullOrEmpty(obj["createUserId"].ToString()))
                    iQuery = iQuery.Where(t => t.CreateUserId.Contains(obj["createUserId"].ToString()));
                if (obj["createUserName"] != null && !string.IsNullOrEmpty(obj["createUserName"].ToString()))
                    iQuery = iQuery.Where(t => t.CreateUserName.Contains(obj["createUserName"].ToString()));
            }
            catch
            {
            }
        }
        // Total of filtered rows, taken before ordering and paging.
        var count = await iQuery.CountAsync();
        // SortCode then Id fixes the order across pages. Page is 1-based, so Page 1 skips nothing.
        iQuery = iQuery.OrderBy(t => t.SortCode).ThenBy(t => t.Id).Skip((pagination.Page - 1) * pagination.Rows).Take(pagination.Rows);
        return new Jalrano.Models.QueryResult
        {
            Data = await iQuery.ToListAsync(),
            Count = count
        };
    }

    #endregion
}
