/*
 * Registers the organization endpoints on a route group. The read routes query OrganizeService
 * directly, while saving and bulk removal go through OrganizeApplication. Each handler fills in or
 * passes along ResultValue.Current and returns it.
 */
using Jalrano.AdminApplication.Application;
using Jalrano.AdminApplication.Entity;
using Jalrano.AdminApplication.Infrastructure.Service;
using Jalrano.Models;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Http.HttpResults;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Routing;
using Microsoft.EntityFrameworkCore;

namespace Jalrano.AdminApplication.Api
{
    /// <summary>
    /// 组织机构
    /// </summary>
    public static class OrganizeController
    {
        public static void OrganizeExtent(this RouteGroupBuilder api)
        {
            //获取组织机构Json
            api.MapGet("/organize/organize/{id}", async ([FromServices] OrganizeService service, string id) =>
            {
                ResultValue result = ResultValue.Current;
                // FirstOrDefaultAsync gives null when no row has this id, so the response carries
                // a null Data rather than an error.
                result.Data = await service.FindNoTracking()
                                .Where(o => o.Id == id)
                                .FirstOrDefaultAsync();

                return result;
            });

            //获取全部组织机构列表
            api.MapGet("/organize/list", async ([FromServices] OrganizeService organizeService, [FromBody] Pagination pagination) =>
            {
                ResultValue result = ResultValue.Current;

                // Every row is returned, sorted by SortCode, with no paging or filtering, so the
                // response grows with the table.
                result.Data = await organizeService.FindNoTracking()
                                .OrderBy(o => o.SortCode)
                                .ToListAsync();

                return result;
            });

            //启用或禁用
            api.MapGet("/organize/enabled/{id}", async ([FromServices] OrganizeService app, string id) =>
            {
                ResultValue result = ResultValue.Current;

                // Enabled is called on the service here, while the save and remove routes go
                // through OrganizeApplication.
                result.Data = await app.Enabled(id);
                return result;
            });

            //保存组织机构
            api.MapPost("/organize/SaveForm", async ([FromServices] OrganizeApplication app, [FromBody] OrganizeEntity entity) =>
            {
                ResultValue result = ResultValue.Current;

                // The value SubmitForm returns is handed to result.Result instead of being
                // assigned to Data.
                result.Result(await app.SubmitForm(entity));
                return result;
            });

            //删除多条数据（逻辑删除）
            api.MapPost("/organize/RemoveForm", async ([FromServices] OrganizeApplication app, [FromBody] List<string> ids) =>
            {
                ResultValue result = ResultValue.Current;

                // Whatever Remove returns is discarded, and the response carries only the
                // envelope.
                await app.Remove(ids);
                return result;
            });
        }
    }
}
