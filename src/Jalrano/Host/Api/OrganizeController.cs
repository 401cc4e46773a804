/*
 * Manages departments over HTTP using OrganizeService, plus RoleService because roles store a copy
 * of their department's name. Get, Delete and List read or remove department records. SaveForm
 * first renames the matching roles and then saves the department, reporting OK when the save count
 * is positive.
 */
using Jalrano.AdminApplication.Entity;
using Jalrano.AdminApplication.Organize;
using Jalrano.AdminApplication.Role;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.EntityFrameworkCore;
namespace Jalrano.Host.Api;

/// <summary>
/// 部门控制器
/// </summary>
/// <remarks>
/// 构造函数
/// </remarks>
/// <param name="organizeService"></param>
public class OrganizeController
    (OrganizeService organizeService, RoleService roleService) : VelteNo.Host.Controllers.BaseAdminController
{
    private readonly OrganizeService service = organizeService;
    private readonly RoleService roleService = roleService;
    /// <summary>
    /// 通过Id获取数据
    /// </summary>
    /// <returns></returns>
    [HttpGet("{id}")]
    public async Task<ResultValue> Get(string id)
    {
        ResultValue result = ResultValue.Current;
        result.Data = await service.GetEntity(id);
        return result;
    }

    /// <summary>
    /// 删除一条数据
    /// </summary>
    /// <returns></returns>
    [HttpDelete("{id}")]
    public async Task<ResultValue> Delete(string id)
    {
        ResultValue result = ResultValue.Current;
        result.Data = await service.Remove(id);
        return result;
    }
    /// <summary>
    /// 数据列表
    /// </summary>
    /// <returns></returns>
    [HttpGet("List")]
    public async Task<ResultValue> List()
    {
        ResultValue result = ResultValue.Current;
        result.Data = await service.Find().OrderBy(t => t.SortCode).ToListAsync();
        return result;
    }
    /// <summary>
    /// 保存表单（新增、修改）
    /// </summary>
    /// <param name="entity"></param>
    /// <returns>返回主键</returns>
    [HttpPost("SaveForm")]
    public async Task<ResultValue> SaveFormAsync(OrganizeEntity entity)
    {
        ResultValue result = ResultValue.Current;
        // With a null or empty Id there is no id to match roles on, so only the department
        // save runs.
        if (!string.IsNullOrEmpty(entity.Id))
        {
            // Every role whose OrganizeId matches gets OrganizeName set to the department's
            // FullName, which keeps the name stored on roles in step with the department. An empty
            // result still calls SaveForm with an empty list.
            List<RoleEntity> role = await roleService.Find().Where(t => t.OrganizeId == entity.Id).ToListAsync();
            role.ForEach(t => t.OrganizeName = entity.FullName);
            await roleService.SaveForm(role);
        }
        // The role save has finished before this call starts, and the count checked below comes
        // from the department save only.
        var r = await service.SaveForm(entity);
        result.Code = r > 0 ? CodeStatus.OK : CodeStatus.Error;
        result.Msg = r > 0 ? "保存成功" : "保存失败";
        return result;
    }
}
