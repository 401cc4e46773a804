using System.Collections.Generic;
using Jalrano.AdminApplication.Application;
using Jalrano.AdminApplication.BaseUser.Model;
using Jalrano.AdminApplication.Model;
using Jalrano.Models;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Routing;
using Microsoft.Extensions.DependencyInjection;

namespace Jalrano.AdminApplication.Api;

public static class UserController
{
    public static void UserExtent(this RouteGroupBuilder api)
    {
        #region 获取用户
        /**
         * @api {GET} /.Admin/Api/User/user/{id} 根据Id获取用户
         * @apiName GetUser
         * @apiGroup Api/User
         *
         * @apiHeader {String} Authorization token认证信息, 格式: Bearer {token}
         * 
         * @apiSuccess {Boolean} Success 请求是否成功.
         * @apiSuccess {String} ResultMessage 提示信息.
         * @apiSuccess {Object} Data 接口返回的数据.
         * @apiSuccess {Object} Data.Id 用户ID.
         * @apiSuccess {Object} Data.Account 账户名.
         * @apiSuccess {Object} Data.RealName 用户名称.
         * @apiSuccess {Object} Data.NickName 昵称.
         * @apiSuccess {Object} Data.HeadIcon 头像.
         * @apiSuccess {Object} Data.Gender 性别.
         * @apiSuccess {Object} Data.Birthday 生日.
         * @apiSuccess {Object} Data.Mobile 手机.
         * @*/
        #endregion
        api.MapGet("/user/user/{id}", async ([FromServices] UserApplication app, [FromRoute] string id) =>
        {
            var result = ResultValue.Current;
            result.Data = await app.GetUserEntity(id);
            return result;
        });
        #region 修改账户状态
        /**
         * @api {Get} /.Admin/Api/User/enabled/{id} 启用账户
         * @apiName EnabledForm
         * @apiGroup Api/User
         *
         * @apiHeader {String} Authorization token认证信息, 格式: Bearer {token}
         * 
         * @apiSuccess {Boolean} Success 请求是否成功.
         * @apiSuccess {String} ResultMessage 提示信息.
         * @apiSuccess {Object} Data 接口返回的数据.
         * @*/
        #endregion
        api.MapGet("/user/enabled/{id}", async ([FromServices] UserApplication app, [FromRoute] string id) =>
        {
            var result = ResultValue.Current;
            result.Data = await app.Enabled(id);
            return result;
        });
        #region 移除用户
        /**
         * @api {DELETE} /.Admin/Api/User/user/{id} 根据Id删除用户
         * @apiName RemoveFormById
         * @apiGroup Api/User
         *
         * @apiHeader {String} Authorization token认证信息, 格式: Bearer {token}
         * 
         * @apiSuccess {Boolean} Success 请求是否成功.
         * @apiSuccess {String} ResultMessage 提示信息.
         * @apiSuccess {Object} Data 接口返回的数据.
         * @*/
        #endregion
        api.MapDelete("/user/user/{id}", async ([FromServices] UserApplication app, [FromRoute] string id) =>
        {
            var result = ResultValue.Current;
            await app.RemoveForm(new List<string>() { id });
            return result;
        });
        #region 移除用户
        /**
         * @api {DELETE} /.Admin/Api/User/user 批量删除用户
         * @apiName RemoveForm
         * @apiGroup Api/User
         *
         * @apiHeader {String} Authorization token认证信息, 格式: Bearer {token}
         * 
         * @apiSuccess {Boolean} Success 请求是否成功.
         * @apiSuccess {String} ResultMessage 提示信息.
         * @apiSuccess {Object} Data 接口返回的数据.
         * @*/
        #endregion
        api.MapDelete("/user/user", async ([FromServices] UserApplication app, [FromBody] List<string> ids) =>
        {
            var result = ResultValue.Current;
            await app.RemoveForm(ids);
            return result;
        });
        #region 重置用户密码
        /**
         * @api {POST} /.Admin/Api/User/resetPassword 重置用户密码
         * @apiName ResetPassword
         * @apiGroup Api/User
         *
         * @apiHeader {String} Authorization token认证信息, 格式: Bearer {token}
         * @apiHeader {String} Content-Type application/json
         *
         * @apiBody {String} userId 用户账户
         * @apiBody {String} password 用户密码
         * @apiBody {String} confirmPassword 确认密码
         * 
         * @apiSuccess {Boolean} Success 请求是否成功.
         * @apiSuccess {String} ResultMessage 提示信息.
         * @apiSuccess {Object} Data 接口返回的数据.
         * @*/
        #endregion
        api.MapPost("/user/resetPassword", async ([FromServices] UserApplication app, [FromBody] PasswordResetModel model) =>
        {
            var result = ResultValue.Current;
            result.Result(await app.ResetPassword(model));
            return result;
        });
        #region 保存用户数据
        /**
         * @api {POST} /.Admin/Api/User/SaveForm 保存用户数据
         * @apiName UserSaveForm
         * @apiGroup Api/User
         *
         * @apiHeader {String} Authorization token认证信息, 格式: Bearer {token}
         * @apiHeader {String} Content-Type application/json
         *
         * @apiBody {Object} baseUser 用户数据
         * @apiBody {String} baseUser.Id 用户Id
         * @apiBody {String} baseUser.Account 账户名
         * @apiBody {String} baseUser.RealName 真实名称
         * @apiBody {String} baseUser.NickName 昵称
         * @apiBody {String} baseUser.HeadIcon 头像
         * @apiBody {String} baseUser.Gender 性别
         * @apiBody {String} baseUser.Birthday 生日
         * @apiBody {String} baseUser.Mobile 手机
         * 
         * @apiSuccess {Boolean} Success 请求是否成功.
         * @apiSuccess {String} ResultMessage 提示信息.
         * @apiSuccess {Object} Data 接口返回的数据.
         * @apiSuccess {Object} Data.Account 账户名.
         * @apiSuccess {Object} Data.RealName 用户名称.
         * @apiSuccess {Object} Data.NickName 昵称.
         * @apiSuccess {Object} Data.HeadIcon 头像.
         * @apiSuccess {Object} Data.Gender 性别.
         * @apiSuccess {Object} Data.Birthday 生日.
         * @apiSuccess {Object} Data.Mobile 手机.
         * @*/
        #endregion
        api.MapPost("/user/SaveForm", async ([FromServices] UserApplication app, [FromBody] BaseUserModel model) =>
        {
            var result = ResultValue.Current;
            result.Result(await app.UserSaveForm(model));
            return result;
        });
        #region 获取用户分页数据
        /**
         * @api {POST} /.Admin/Api/User/pagination 获取用户分页数据
         * @apiName UserPagination
         * @apiGroup Api/User
         *
         * @apiHeader {String} Authorization token认证信息, 格式: Bearer {token}
         * @apiHeader {String} Content-Type application/json
         *
         * @apiBody {Object} pagination 分页信息
         * @apiBody {Object} pagination.CurrentPage 当前页码 
         * @apiBody {Object} pagination.PageSize 每页条数
         * @apiBody {Object} pagination.Key 搜索字段
         * 
         * @apiSuccess {Boolean} Success 请求是否成功.
         * @apiSuccess {String} ResultMessage 提示信息.
         * @apiSuccess {Object} Data 接口返回的数据.
         * @apiSuccess {Object} Data.Count 总条数.
         * @apiSuccess {Object} Data.Data 列表数据.
         * @*/
        #endregion
        api.MapPost("/user/pagination", async ([FromServices] UserApplication app, [FromBody] Pagination pagination) =>
        {
            var result = ResultValue.Current;
            result.Data = await app.Pagination(pagination);
            return result;
        });
    }
}
