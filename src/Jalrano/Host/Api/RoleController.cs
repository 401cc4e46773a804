/*
 * Manages roles over HTTP through RoleService. Get, Delete, GetOrganize and PaginaList pass their
 * argument to the service and return its result as Data. List queries all roles ordered by
 * SortCode, and SaveForm reports OK or Error from the save count. RolebyOrgId/{orgId} passes a
 * department id to GetOrganize.
 */
using Jalrano.AdminApplication.Entity;
using Jalrano.AdminApplication.Role;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.EntityFrameworkCore;
namespace Jalrano.Host.Api;

/// <summary>
/// 角色管理
/// </summary>
/// <remarks>
/// 构造函数
/// </remarks>
/// <param name="roleService"></param>
public class RoleController
    (RoleService roleService) : VelteNo.Host.Controllers.BaseAdminController
{
    /// <summary>
    /// Holds the same service as the primary-constructor parameter, and the actions use this field.
    /// </summary>
    private readonly RoleService service = roleService;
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
        // No Where clause is applied, so every row Find() yields is listed, sorted in the query by
        // SortCode.
        result.Data = await service.Find().OrderBy(t => t.SortCode).ToListAsync();
        return result;
    }
    /// <summary>
    /// 获取部门角色
    /// </summary>
    /// <returns></returns>
    [HttpGet("RolebyOrgId/{orgId}")]
    public async Task<ResultValue> GetOrganize(string orgId)
    {
        ResultValue result = ResultValue.Current;
        result.Data = await service.GetOrganize(orgId);
        return result;
    }

    /// <summary>
    /// 保存表单（新增、修改）
    /// </summary>
    /// <param name="entity"></param>
    /// <returns></returns>
    [HttpPost("SaveForm")]
    public async Task<ResultValue> SaveFormAsync(RoleEntity entity)
    {
        ResultValue result = ResultValue.Current;
        var r = await service.SaveForm(entity);
        // A count of zero or less from SaveForm becomes CodeStatus.Error, and any positive count
        // is OK.
        result.Code = r > 0 ? CodeStatus.OK : CodeStatus.Error;
        result.Msg = r > 0 ? "保存成功" : "保存失败";
        return result;
    }

    /// <summary>
    /// 数据列表
    /// </summary>
    /// <returns></returns>
    [HttpPost("PaginaList")]
    public async Task<ResultValue> PaginaList(Models.Pagination pagination)
    {
        // The paging settings arrive in the POST request and go to GetPaginaList as they are; its
        // result is sent back unchanged as Data.
        ResultValue result = ResultValue.Current;
        result.Data = await service.GetPaginaList(pagination);
        return result;
    }
}
