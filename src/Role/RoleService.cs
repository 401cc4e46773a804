/*
 * Reads and writes role rows through the shared BaseDbContext, using the Find query and the add,
 * update and remove helpers of the generic entity service base. Saving decides between insert and
 * update by whether Id is empty, and it stamps creation and modification times with the local
 * clock. The paged list turns an optional JSON condition string into chained Where filters, counts
 * the matches, then returns one page ordered by latest modification. Deletes look rows up first,
 * so a missing single id throws, while a list of ids with no matches deletes nothing.
 */
using Cysharp.Text;
using Jalrano.AdminApplication.Entity;
using Jalrano.AdminApplication.Infrastructure.Service;
using Jalrano.AdminApplication.Extensions;
using Jalrano.AdminApplication.Model;
using Jalrano.Models;
using Microsoft.EntityFrameworkCore;
using System.Text.Json.Nodes;
using Jalrano.AdminApplication.Json;

namespace Jalrano.AdminApplication.Role;
public class RoleService : BaseEntityService<RoleEntity>, IService
{
    public RoleService(BaseDbContext dbContext) : base(dbContext)
    { }
    /// <summary>
    /// 实体
    /// </summary>
    /// <param name="keyValue"></param>
    /// <returns></returns>
    public async Task<RoleEntity> GetEntity(string keyValue)
    {
        // FirstOrDefaultAsync yields null when no role has this key, so callers must check the
        // result.
        return await Find().Where(t => t.Id == keyValue).FirstOrDefaultAsync();
    }
    /// <summary>
    /// 保存表单（新增、修改）
    /// </summary>
    /// <param name="entity">实体对象</param>
    /// <returns></returns>
    public async Task<int> SaveForm(RoleEntity entity)
    {
        //新增
        if (string.IsNullOrEmpty(entity.Id))
        {
            // An empty or null Id marks a new role, and both timestamps get the current local time
            // before insertion.
            entity.CreateDate = DateTime.Now;
            entity.ModifyDate = DateTime.Now;
            return await this.AddAsync(entity);
        }
        // Only ModifyDate is refreshed on update; CreateDate keeps whatever value the passed
        // entity carries.
        entity.ModifyDate = DateTime.Now;
        return await this.UpdateAsync(entity);
    }
    /// <summary>
    /// 保存表单（新增、修改）
    /// </summary>
    /// <param name="list">实体对象列表</param>
    /// <returns></returns>
    public async Task<int> SaveForm(List<RoleEntity> list)
    {
        // The loop only stages changes in the context. The single SaveChangesAsync after it writes
        // every insert and update together and returns the number of rows written, which is 0 for
        // an empty list when nothing else is pending.
        foreach (var item in list)
        {
            if (string.IsNullOrEmpty(item.Id))
            {
                item.CreateDate = DateTime.Now;
                item.ModifyDate = DateTime.Now;
                await _context.AddAsync(item);
                continue;
            }
            item.ModifyDate = DateTime.Now;
            // Update attaches the item and marks all of its properties modified, so every column
            // is written from the item's values.
            _context.Update(item);
        }
        return await _context.SaveChangesAsync();
    }
    /// <summary>
    /// 删除表单
    /// </summary>
    /// <param name="id">主键值</param>
    /// <returns></returns>
    public async Task<int> Remove(string id)
    {
        var entity = await Find().Where(t => t.Id == id).FirstOrDefaultAsync();
        // A missing role raises ArgumentNullException named after id rather than returning 0.
        ArgumentNullException.ThrowIfNull(entity, nameof(id));
        return await this.RemoveAsync(entity);
    }
    /// <summary>
    /// 删除多个表单
    /// </summary>
    /// <param name="ids">主键值数组</param>
    /// <returns></returns>
    public async Task<int> Remove(List<string> ids)
    {
        // The id list becomes an IN filter and unknown ids are ignored; when none match, the
        // method returns 0 without calling the remove helper.
        var data = await Find().Where(t => ids.Contains(t.Id)).ToListAsync();
        if (data.Count == 0) { return 0; }
        return await this.RemoveRangeAsync(data);
    }
    /// <summary>
    /// 获取列表
    /// </summary>
    /// <param name="pagination">分页参数</param>
    /// <returns></returns>
    public async Task<QueryResult> GetPaginaList(Pagination pagination)
    {
        IQueryable<RoleEntity> iQuery = Find();
        if (!string.IsNullOrEmpty(pagination.ConditionJson) && pagination.ConditionJson != "")
        {
            // Each key below is applied only when it is present with non-empty text. Text keys use
            // Contains, a substring match, so organizeId "ab" also matches "xabc". Numeric keys
            // use GetValue<int>, which needs a JSON number and is read by EF Core when the query
            // runs at CountAsync.
            var querydata = pagination.ConditionJson.ToJObject();
            if (querydata["organizeId"] != null && !string.IsNullOrEmpty(querydata["organizeId"].ToString()))
            {
                iQuery = iQuery.Where(t => t.OrganizeId.Contains(querydata["organizeId"].ToString()));
            }
            if (querydata["category"] != null && !string.IsNullOrEmpty(querydata["category"].ToString()))
            {
                iQuery = iQuery.Where(t => t.Category == querydata["category"].GetValue<int>());
            }
            if (querydata["enCode"] != null && !string.IsNullOrEmpty(querydata["enCode"].ToString()))
            {
                iQuery = iQuery.Where(t => t.EnCode.Contains(querydata["enCode"].ToString()));
            }
            if (querydata["fullName"] != null && !string.IsNullOrEmpty(querydata["fullName"].ToString()))
            {
                iQuery = iQuery.Where(t => t.FullName.Contains(querydata["fullName"].ToString()));
            }
            if (querydata["isPublic"] != null && !string.IsNullOrEmpty(querydata["isPublic"].ToString()))
            {
                iQuery = iQuery.Where(t => t.IsPublic == querydata["isPublic"].GetValue<int>());
            }
            if (querydata["deleteMark"] != null && !string.IsNullOrEmpty(querydata["deleteMark"].ToString()))
            {
                iQuery = iQuery.Where(t => t.DeleteMark == querydata["deleteMark"].GetValue<int>());
            }
            if (querydata["enabledMark"] != null && !string.IsNullOrEmpty(querydata["enabledMark"].ToString()))
            {
                // The enabledMark key filters the Enabled property.
                iQuery = iQuery.Where(t => t.Enabled == querydata["enabledMark"].GetValue<int>());
            }
            if (querydata["description"] != null && !string.IsNullOrEmpty(querydata["description"].ToString()))
            {
                iQuery = iQuery.Where(t => t.Description.Contains(querydata["description"].ToString()));
            }
            if (querydata["createUserId"] != null && !string.IsNullOrEmpty(querydata["createUserId"].ToString()))
            {
                iQuery = iQuery.Where(t => t.CreateUserId.Contains(querydata["createUserId"].ToString()));
            }
            if (querydata["createUserName"] != null && !string.IsNullOrEmpty(querydata["createUserName"].ToString()))
            {
                iQuery = iQuery.Where(t => t.CreateUserName.Contains(querydata["createUserName"].ToString()));
            }
            if (querydata["modifyUserId"] != null && !string.IsNullOrEmpty(querydata["modifyUserId"].ToString()))
            {
                iQuery = iQuery.Where(t => t.ModifyUserId.Contains(querydata["modifyUserId"].ToString()));
            }
            if (querydata["modifyUserName"] != null && !string.IsNullOrEmpty(querydata["modifyUserName"].ToString()))
            {
                iQuery = iQuery.Where(t => t.ModifyUserName.Contains(querydata["modifyUserName"].ToString()));
            }
            if (querydata["createDate"] != null && !string.IsNullOrEmpty(querydata["createDate"].ToString()))
            {
                DateRangeModel DateRange = DataCommon.GetDate(querydata["createDate"]);
                // The end date is pushed to the last second of its day: an EndDate of day D at
                // 00:00:00 becomes D 23:59:59, so rows created during D are included.
                DateTime SDate = DateRange.StartDate, EDate = DateRange.EndDate.AddDays(1).AddSeconds(-1);
                iQuery = iQuery.Where(t => t.CreateDate >= SDate && t.CreateDate <= EDate);
            }
            if (querydata["modifyDate"] != null && !string.IsNullOrEmpty(querydata["modifyDate"].ToString()))
            {
                DateRangeModel DateRange = DataCommon.GetDate(querydata["modifyDate"]);
                DateTime SDate = DateRange.StartDate, EDate = DateRange.EndDate.AddDays(1).AddSeconds(-1);
                iQuery = iQuery.Where(t => t.ModifyDate >= SDate && t.ModifyDate <= EDate);
            }
        }
        // The count is taken before ordering and paging, so Count is the total number of matches
        // across all pages.
        var total = await iQuery.CountAsync();
        // Skip equals (Page - 1) × Rows, so page 3 with 20 rows skips 40 and takes 20, with the
        // newest modifications first.
        iQuery = iQuery.OrderByDescending(t => t.ModifyDate).Skip((pagination.Page - 1) * pagination.Rows).Take(pagination.Rows);
        QueryResult result = new QueryResult();
        result.Count = total;
        result.Data = await iQuery.ToListAsync();
        return result;
    }
    /// <summary>
    /// 获取机构下的角色列表
    /// </summary>
    /// <param name="orgId">机构主键</param>
    /// <returns></returns>
    public async Task<List<RoleEntity>> GetOrganize(string orgId)
    {
        // AsNoTracking returns detached entities, and the organization match here is exact, unlike
        // the substring filter in the paged list.
        return await Find().AsNoTracking().Where(t => t.OrganizeId == orgId).ToListAsync();
    }
}
