/*
 * Serves menu modules over HTTP through ModuleService. Get, Enabled and SaveForm forward to the
 * service, while List and RoutesList build queries on Find() and run them here, ordered by
 * SortCode. RoutesList keeps only modules that are enabled and not deleted, whereas List returns
 * every module. RemoveAsync and SaveForm turn the service's count into OK or Error.
 */
using Jalrano.AdminApplication.Entity;
using Jalrano.AdminApplication.Module;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.EntityFrameworkCore;

namespace Jalrano.Host.Api;

/// <summary>
/// 模块
/// </summary>
public class ModuleController(ModuleService moduleService) : VelteNo.Host.Controllers.BaseAdminController
{
    /// <summary>
    /// 通过Id获取数据
    /// </summary>
    /// <returns></returns>
    [HttpGet("{id}")]
    public async Task<ResultValue> Get(string id)
    {
        ResultValue result = ResultValue.Current;
        result.Data = await moduleService.GetEntity(id);
        return result;
    }
    /// <summary>
    /// 删除一条数据
    /// </summary>
    /// <returns></returns>
    [HttpDelete("{id}")]
    public async Task<ResultValue> RemoveAsync(string Id)
    {
        ResultValue result = ResultValue.Current;
        // The route value {id} binds to the parameter Id because ASP.NET Core matches parameter
        // names without regard to case.
        var r = await moduleService.RemoveAsync(Id);
        result.Code = r > 0 ? CodeStatus.OK : CodeStatus.Error;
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
        // Sorting is part of the query run by ToListAsync, so callers get every module in SortCode
        // order with no filter.
        result.Data = await moduleService.Find().OrderBy(t => t.SortCode).ToListAsync();
        return result;
    }
    /// <summary>
    /// 菜单路由
    /// </summary>
    /// <returns></returns>
    [HttpGet("RoutesList")]
    public async Task<ResultValue> RoutesList()
    {
        ResultValue result = ResultValue.Current;
        // A module appears only when Enabled equals 1 and DeleteMark equals 0; any other flag
        // value hides it from the routes.
        result.Data = await moduleService.Find().Where(t => t.Enabled == 1 && t.DeleteMark == 0).OrderBy(t => t.SortCode).ToListAsync();
        return result;
    }
    /// <summary>
    /// 保存表单（新增、修改）
    /// </summary>
    /// <param name="entity"></param>
    /// <returns></returns>
    [HttpPost("SaveForm")]
    public async Task<ResultValue> SaveFormAsync(ModuleEntity entity)
    {
        ResultValue result = ResultValue.Current;
        var r = await moduleService.SaveForm(entity);
        result.Code = r > 0 ? CodeStatus.OK : CodeStatus.Error;
        result.Msg = r > 0 ? "保存成功" : "保存失败";
        return result;
    }
    /// <summary>
    /// 设置状态可用
    /// </summary>
    /// <returns></returns>
    [HttpGet("Enabled/{id}")]
    public async Task<ResultValue> Enabled(string id)
    {
        ResultValue result = ResultValue.Current;
        result.Data = await moduleService.Enabled(id);
        return result;
    }
}
