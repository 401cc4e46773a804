/*
 * Serves back-office role screens on top of RoleService, using PermissionApplication only when a
 * single role is removed. Pagination reads optional filters from a JSON condition string, counts
 * the filtered rows, then sorts, cuts one page and returns a fixed set of columns. SubmitForm
 * checks for a duplicate only before saving a new role. Removal either deletes a role's
 * permissions and then the role, or flags several roles as deleted in one update.
 */
using Jalrano.AdminApplication.Entity;
using Jalrano.AdminApplication.Infrastructure.Entity;
using Jalrano.AdminApplication.Infrastructure.Service;
using Jalrano.AdminApplication.Infrastructure.Interface;
using Jalrano.Models;
using System.Linq.Expressions;
using Microsoft.EntityFrameworkCore;
using Jalrano.AdminApplication.Extensions;
using Jalrano.AdminApplication.Json;


namespace Jalrano.AdminApplication.Application;

public class RoleApplication(RoleService roleService, PermissionApplication permissionApplication) : IService
{


    public async Task<QueryResult> Pagination(Pagination pagination)
    {
        var query = roleService.FindNoTracking();
        var condition = pagination.ConditionJson;

        // Without a condition string no filter is applied, and every role is counted and paged.
        if (!string.IsNullOrEmpty(pagination.ConditionJson) && pagination.ConditionJson != "")
        {
            var con = condition.ToJObject();
            if (con["encode"] != null)
            {
                if (!string.IsNullOrEmpty(con["encode"]?.ToString()))
                {
                    query = query.Where(t => t.EnCode.Contains(con["encode"].ToString()));
                }
            }

            if (con["fullName"] != null && !string.IsNullOrEmpty(con["fullName"].ToString()))
            {
                query = query.Where(t => t.FullName.Contains(con["fullName"].ToString()));
            }

            if (con["createDate"] != null && !string.IsNullOrEmpty(con["createDate"].ToString()))
            {
                var dataModel = con["createDate"].GetDate();
                var SDate = dataModel.StartDate;
                // Moves the end to the last second of its day, so a range ending at midnight still
                // includes roles created later that day.
                var EDate = dataModel.EndDate.AddDays(1).AddSeconds(-1);
                query = query.Where(t => t.CreateDate >= SDate && t.CreateDate <= EDate);
            }
        }

        // Counted before ordering and paging, so Count is the total of all filtered rows, not the
        // size of this page.
        int r = await query.CountAsync();
        
        query=query.OrderBy(o=>o.SortCode)
            .ThenByDescending(t=>t.ModifyDate)
            .Skip((pagination.Page-1)*pagination.Rows)
            .Take(pagination.Rows);
        
        var rList = new QueryResult()
        {
            Count = r,
            Data = await query.Select(s=>new {
                s.Id,
                s.FullName,
                s.EnCode,
                s.Enabled,
                s.SortCode,
                s.OrganizeId,
                s.OrganizeName,
                s.CreateDate,
                s.ModifyDate
            }).ToListAsync()
        };
        return rList;
    }
    
    public async Task<int> SubmitForm(RoleEntity entity)
    {
        if (string.IsNullOrEmpty(entity.Id))
        {
            // Only a role with an empty Id is checked: a match on FullName, or on a given EnCode.
            if(await roleService.Find()
                   .Where(t => (t.EnCode == entity.EnCode && !string.IsNullOrEmpty(entity.EnCode)) || t.FullName == entity.FullName)
                   .AnyAsync())
                throw new Exception("该角色已存在,不可重复添加!");
        }
        return await roleService.SaveForm(entity);
    }

    /// <summary>
    /// 删除权限表数据
    /// </summary>
    public async Task<int> RemoveForm(string keyValues)
    {
        // The role's permissions are removed with the same key before the role itself.
        await permissionApplication.Remove(keyValues);
        return await roleService.Remove(keyValues);
    }

    public async Task<int> RemoveForm(List<string> keyValues)
    {
        // Ids with no matching role are skipped; the matched rows are kept and only flagged with
        // DeleteFlag "1" and a new ModifyDate.
        var _roleList = await roleService.Find().Where(w=>keyValues.Contains(w.Id)).ToListAsync();
        _roleList.ForEach(f =>
        {
            f.DeleteFlag = "1";
            f.ModifyDate=DateTime.Now;
        });
        return await roleService.UpdateRangeAsync(_roleList);
    }
}
