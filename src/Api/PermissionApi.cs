/*
 * Exposes one GET route that returns, in the ResultValue.Current envelope, the list that
 * PermissionApplication.AuthorizedKeyList produces for a given id.
 */
using Jalrano.AdminApplication.Application;
using Jalrano.AdminApplication.Model;
using Jalrano.Models;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Http.HttpResults;
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Routing;

namespace Jalrano.AdminApplication.Api
{
    public static class PermissionApi
    {
        public static void PermissionExtent(this RouteGroupBuilder api)
        {
            api.MapGet("/permission/role/ModuleButtonTreeJson/{id}", async ([FromServices] PermissionApplication app, string id) =>
            {
                ResultValue result = ResultValue.Current;

                // The id is passed through without a check, so null or empty ids are left to
                // AuthorizedKeyList.
                result.Data = await app.AuthorizedKeyList(id);
                return result;
            });
        }
    }
}
