/*
 * Registers the role endpoints on a route group. The single-role and full-list reads query
 * RoleService, permission reads and grants use PermissionApplication, and deletes, saves and
 * paging go through RoleApplication. Every handler returns the ResultValue.Current envelope, with
 * Data set for reads, grants and paging and left alone for deletes.
 */
using Jalrano.AdminApplication.Application;
using Jalrano.AdminApplication.Entity;
using Jalrano.AdminApplication.Infrastructure.Service;
using Jalrano.AdminApplication.Model;
using Jalrano.Models;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Http.HttpResults;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Routing;
using Microsoft.EntityFrameworkCore;

namespace Jalrano.AdminApplication.Api
{
    public static class RoleController
    {
        public static void RoleExtent(this RouteGroupBuilder api)
        {
            //根据ID获取信息信息
            api.MapGet("/role/role/{id}", async ([FromServices] RoleService service, string id) =>
            {
                ResultValue result = ResultValue.Current;
                // If no role has this id, FirstOrDefaultAsync returns null and Data is null.
                result.Data = await service.FindNoTracking().Where(o => o.Id == id).FirstOrDefaultAsync();

                return result;
            });

            //列表
            api.MapGet("/role/list", async ([FromServices] RoleService service) =>
            {
                ResultValue result = ResultValue.Current;
                // This returns the whole role set sorted by SortCode; the POST pagination route
                // below returns it in pages.
                result.Data = await service.FindNoTracking()
                    .OrderBy(o => o.SortCode).ToListAsync();

                return result;
            });

            //查询指定ID权限
            api.MapGet("/role/author/{id}", async ([FromServices] PermissionApplication permission, string id) =>
            {
                ResultValue result = ResultValue.Current;
                // The id is passed straight to AuthorizedDataList, and its result becomes Data.
                result.Data = await permission.AuthorizedDataList(id);

                return result;
            });

            //删除
            api.MapDelete("/role/role/{id}", async ([FromServices] RoleApplication app, string id) =>
            {
                ResultValue result = ResultValue.Current;
                // This awaits the single-id overload of RemoveForm, and the response gets no data
                // from it.
                await app.RemoveForm(id);

                return result;
            });

            //删除多条数据（逻辑删除）
            api.MapDelete("/role/role", async ([FromServices] RoleApplication app, [FromBody] List<string> ids) =>
            {
                ResultValue result = ResultValue.Current;
                await app.RemoveForm(ids);

                return result;
            });

            //授权
            api.MapPost("/role/author", async ([FromServices] PermissionApplication permission, PermissionModel model) =>
            {
                ResultValue result = ResultValue.Current;
                // Passes AuthorizeTypeEnum.Role together with the model's RoleId and ModuleIds, so
                // this route only saves grants of the role kind.
                result.Data = await permission.SaveAuthorize(AuthorizeTypeEnum.Role, model.RoleId, model.ModuleIds);

                return result;
            });

            //保存角色
            api.MapPost("/role/SaveForm", async ([FromServices] RoleApplication app, [FromBody] RoleEntity entity) =>
            {
                ResultValue result = ResultValue.Current;

                // As in the organization save, the value SubmitForm returns goes to result.Result
                // and not to Data.
                result.Result(await app.SubmitForm(entity));
                return result;
            });

            //分页查询
            api.MapPost("/role/pagination", async ([FromServices] RoleApplication app, [FromBody] Pagination pagination) =>
            {
                ResultValue result = ResultValue.Current;

                // The paging parameters come from the JSON body, which is why this read uses POST.
                result.Data = await app.Pagination(pagination);
                return result;
            });
        }
    }
}
