/*
 * Registers the module management endpoints on a route group supplied by the caller. Each handler
 * gets ModuleApplication from dependency injection, calls one of its methods and returns the
 * ResultValue.Current envelope. Reads and the single-id delete put the method's result in Data,
 * while saving and bulk removal return the envelope without data. The paths are relative to the
 * group, so their full prefix depends on where ModuleExtent is called.
 */
using Jalrano.AdminApplication.Application;
using Jalrano.AdminApplication.Entity;
using Jalrano.Models;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Http.HttpResults;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Routing;

namespace Jalrano.AdminApplication.Api
{
    /// <summary>
    /// 模块
    /// </summary>
    public static class ModuleController
    {
        /// <summary>
        /// Because this is an extension on RouteGroupBuilder, a single startup call such as
        /// group.ModuleExtent() adds all six routes under that group.
        /// </summary>
        public static void ModuleExtent(this RouteGroupBuilder api)
        {
            //根据ID获取模块信息
            api.MapGet("/module/module/{id}", async ([FromServices] ModuleApplication app, string id) =>
            {
                ResultValue result = ResultValue.Current;

                // A null or empty id is rejected with an ArgumentException before
                // ModuleApplication is touched.
                ArgumentException.ThrowIfNullOrEmpty(id, nameof(id));

                result.Data = await app.GetEntity(id);
                return result;
            });

            //模块列表
            api.MapGet("/module/List", async ([FromServices] ModuleApplication app, [FromQuery] string parentid) =>
            {
                ResultValue result = ResultValue.Current;
                // parentid is read from the query string and passed to GetList as it is, without
                // any check.
                result.Data = await app.GetList(parentid);

                return result;
            });

            //删除模块（逻辑删除）
            api.MapDelete("/module/module/{id}", async ([FromServices] ModuleApplication app, string id) =>
            {
                ResultValue result = ResultValue.Current;

                ArgumentException.ThrowIfNullOrEmpty(id, nameof(id));

                // This single-id delete stores the value Remove returns in Data, unlike the
                // multi-id route below.
                result.Data = await app.Remove(id);
                return result;
            });

            //启用或禁用
            api.MapGet("/module/enabled/{id}", async ([FromServices] ModuleApplication app, string id) =>
            {
                ResultValue result = ResultValue.Current;

                result.Data = await app.Enabled(id);
                return result;
            });

            //保存模块
            api.MapPost("/module/SaveForm", async ([FromServices] ModuleApplication app, [FromBody] ModuleEntity entity) =>
            {
                ResultValue result = ResultValue.Current;

                // SaveForm is awaited, but no result from it is copied into the response, so the
                // caller gets only the envelope.
                await app.SaveForm(entity);
                return result;
            });

            //删除多条模块（逻辑删除）
            api.MapPost("/module/RemoveForm", async ([FromServices] ModuleApplication app, [FromBody] List<string> ids) =>
            {
                ResultValue result = ResultValue.Current;

                // A JSON array of ids in the request body is passed to the list overload of
                // Remove.
                await app.Remove(ids);
                return result;
            });
        }
    }
}
