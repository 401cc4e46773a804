/*
 * Exposes lookup lists and their entries as HTTP endpoints, passing each request straight to
 * DataItemApplication and wrapping what it returns in a ResultValue. Routes without a prefix act
 * on the main records, while routes under Detail act on single entries. No action sets Code or Msg
 * itself, so the outcome reaches the caller only through Data.
 */
using Jalrano.AdminApplication.Application;
using Jalrano.AdminApplication.Entity;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
namespace Jalrano.AdminApplication.Controller;


/// <summary>
/// Only dataItemApp is injected; every action awaits one of its methods and does no work of its
/// own.
/// </summary>
public class DataItemController(DataItemApplication dataItemApp) : VelteNo.Host.Controllers.BaseAdminController
{

    /// <summary>
    /// 数据字典主表-通过Id获取数据
    /// </summary>
    /// <returns></returns>
    [HttpGet("{id}")]
    public async Task<ResultValue> Get(string id)
    {
        ResultValue result = ResultValue.Current;
        result.Data = await dataItemApp.Entity(id);
        return result;
    }
    /// <summary>
    /// 数据字典主表-删除一条数据
    /// </summary>
    /// <returns></returns>
    [HttpDelete("{id}")]
    public async Task<ResultValue> Delete(string id)
    {
        ResultValue result = ResultValue.Current;
        // Data carries the removal result as returned; this action does not turn it into a status
        // code the way the save actions in other controllers map a count to OK or Error.
        result.Data = await dataItemApp.Remove(id);
        return result;
    }
    /// <summary>
    /// 数据字典主表数据列表
    /// </summary>
    /// <returns></returns>
    [HttpGet("List")]
    public async Task<ResultValue> List()
    {
        ResultValue result = ResultValue.Current;
        result.Data = await dataItemApp.List();
        return result;
    }
    /// <summary>
    /// 数据字典主表 --保存数据
    /// </summary>
    /// <param name="entity"></param>
    /// <returns></returns>
    [HttpPost("SaveForm")]
    public async Task<ResultValue> SaveForm(DataItemEntity entity)
    {
        ResultValue result = ResultValue.Current;
        // The posted entity is handed on unchanged, and whatever SaveForm returns is sent back as
        // Data.
        result.Data = await dataItemApp.SaveForm(entity);
        return result;
    }

    /// <summary>
    /// 通过Id获取数据
    /// </summary>
    /// <returns></returns>
    [HttpGet("Detail/{id}")]
    public async Task<ResultValue> GetDetail(string id)
    {
        ResultValue result = ResultValue.Current;
        result.Data = await dataItemApp.DetailEntity(id);
        return result;
    }
    /// <summary>
    /// 删除一条数据
    /// </summary>
    /// <returns></returns>
    [HttpDelete("Detail/{id}")]
    public async Task<ResultValue> DetailDelete(string id)
    {
        ResultValue result = ResultValue.Current;
        result.Data = await dataItemApp.DetailRemove(id);
        return result;
    }
    /// <summary>
    /// 数据字典详情表数据列表
    /// </summary>
    /// <returns></returns>
    [HttpGet("Detail/List/{id}")]
    public async Task<ResultValue> DetailList(string id)
    {
        ResultValue result = ResultValue.Current;
        // The route id is the only argument DetailListById gets, while List for the main records takes
        // none.
        result.Data = await dataItemApp.DetailListById(id);
        return result;
    }
    /// <summary>
    /// 数据字典详情表 --保存数据
    /// </summary>
    /// <param name="entity"></param>
    /// <returns></returns>
    [HttpPost("Detail/SaveForm")]
    public async Task<ResultValue> DetailSaveForm(DataItemDetailEntity entity)
    {
        ResultValue result = ResultValue.Current;
        result.Data = await dataItemApp.DetailSaveForm(entity);
        return result;
    }

    /// <summary>
    /// 数据字典状态设置为可用
    /// </summary>
    /// <returns></returns>
    [HttpGet("Detail/EnabledMark/{id}")]
    public async Task<ResultValue> DetailEnabledMark(string id)
    {
        ResultValue result = ResultValue.Current;
        // This route answers GET even though it changes state, so any request to it calls
        // DetailEnabledMark on that entry.
        result.Data = await dataItemApp.DetailEnabledMark(id);
        return result;
    }
}
