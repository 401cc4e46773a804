/*
 * Manages user accounts over HTTP by forwarding each action to UserApplication. Reads, deletes,
 * status changes and listings return the application's result as Data, and SaveForm maps a
 * positive save count to OK and anything else to Error. The two password actions catch any
 * exception from the application. They set Error, a failure message and put the exception's
 * message in Data instead of letting the error propagate.
 */
using Jalrano.AdminApplication.Application;
using Jalrano.AdminApplication.Entity;
using Jalrano.AdminApplication.Model;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;

namespace Jalrano.Host.Api;

public class UserController(UserApplication service) : VelteNo.Host.Controllers.BaseAdminController
{
    private readonly UserApplication userApp = service;

    /// <summary>
    /// 通过Id获取用户数据
    /// </summary>
    /// <returns></returns>
    [HttpGet("{id}")]
    public async Task<ResultValue> Get(string id)
    {
        ResultValue result = ResultValue.Current;
        result.Data = await userApp.GetUserEntity(id);
        return result;
    }

    /// <summary>
    ///  设置用户状态并且切换状态
    /// </summary>
    /// <returns></returns>
    [HttpGet("Enabled/{id}")]
    public async Task<ResultValue> Enabled(string id)
    {
        ResultValue result = ResultValue.Current;
        // This route answers GET, so each request to it runs Enabled on the user once.
        result.Data = await userApp.Enabled(id);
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
        result.Data = await userApp.Remove(id);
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
        result.Data = await userApp.List();
        return result;
    }
    /// <summary>
    /// 数据列表
    /// </summary>
    /// <returns></returns>
    [HttpPost("PaginaList")]
    public async Task<ResultValue> PaginaList(Models.Pagination pagination)
    {
        ResultValue result = ResultValue.Current;
        // Unlike List, this takes paging settings from the POST request and returns whatever
        // PaginaList builds from them.
        result.Data = await userApp.PaginaList(pagination);
        return result;
    }

    /// <summary>
    /// 保存用户数据
    /// </summary>
    /// <returns></returns>
    [HttpPost("SaveForm")]
    public async Task<ResultValue> SaveFormAsync(BaseUserEntity entity)
    {
        ResultValue result = ResultValue.Current;
        var r = await userApp.SaveFormAsync(entity);
        result.Code = r > 0 ? CodeStatus.OK : CodeStatus.Error;
        result.Msg = r > 0 ? "保存成功" : "保存失败";
        return result;
    }
    /// <summary>
    /// 修改当前登录用户密码
    /// </summary>
    /// <returns></returns>
    [HttpPost("modifyPassword")]
    public async Task<ResultValue> RevisePassword(PassWordModel model)
    {
        ResultValue result = ResultValue.Current;
        try
        {
            // Nothing returned by RevisePassword is used, so success is shown only by reaching the
            // next line without an exception.
            await userApp.RevisePassword(model);
            result.Msg = "修改成功";
            return result;
        }
        catch (Exception ex)
        {
            result.Code = CodeStatus.Error;
            result.Msg = "修改失败";
            result.Data = ex.Message;
            return result;
        }
    }

    /// <summary>
    /// 重置密码
    /// </summary>
    /// <returns></returns>
    [HttpPost("resetPassword")]
    public async Task<ResultValue> ResetPassword(PasswordResetModel model)
    {
        ResultValue result = ResultValue.Current;
        try
        {
            // The same pattern as RevisePassword applies: the reset either completes or throws,
            // and the catch below reports the message.
            await userApp.ResetPassword(model);
            result.Msg = "修改成功";
            return result;
        }
        catch (Exception ex)
        {
            result.Code = CodeStatus.Error;
            result.Msg = "重置失败";
            result.Data = ex.Message;
            return result;
        }
    }
}
