/*
 * Maps HTTP endpoints for data items and their detail records onto a route group. Each handler
 * gets a DataItemApplication from dependency injection, takes the ResultValue from
 * ResultValue.Current, calls one application method and returns that ResultValue. Read endpoints
 * put the method's return value into Data. Save and enable endpoints pass the returned value to
 * Result instead.
 */
using Jalrano.AdminApplication.Application;
using Jalrano.AdminApplication.Entity;
using Jalrano.Models;
using Microsoft.AspNetCore.Mvc;

namespace Jalrano.AdminApplication.Api
{
    public static class DataItemController
    {
        /// <summary>
        /// Called as an extension on a RouteGroupBuilder, so every route below is relative to that
        /// group's prefix.
        /// </summary>
        public static void DataItemExtent (this RouteGroupBuilder api)
        {
            api.MapGet("/dataItem/dataItem/{Id}", async (
            [FromServices] DataItemApplication app,
            string Id
            ) =>
            {
                var result = ResultValue.Current;
                result.Data = await app.Entity(Id);
                return result;
            });

            api.MapGet("/dataItem/list", async ([FromServices] DataItemApplication app) =>
            {
                var result = ResultValue.Current;
                result.Data = await app.List();
                return result;
            });

            api.MapGet("/dataItem/GetNode/{parentId}", async ([FromServices] DataItemApplication app, string parentId) =>
            {
                var result = ResultValue.Current;
                // A null or empty parentId is replaced with "0" before the lookup.
                if (string.IsNullOrEmpty(parentId))
                {
                    parentId = "0";
                }
                result.Data = await app.GetDataItemNode(parentId);
                return result;

            });

            // The entity is bound from the JSON request body; SaveForm's return value goes to
            // Result, not Data.
            api.MapPost("/dataItem/SaveForm", async ([FromServices] DataItemApplication app, [FromBody] DataItemEntity entity) =>
            {
                var result = ResultValue.Current;
                var ls = await app.SaveForm(entity);
                result.Result(ls);
                return result;
            });

            api.MapDelete("/dataItem/dataItem/{keyValue}", async ([FromServices] DataItemApplication app, string keyValue) =>
            {
                var result = ResultValue.Current;
                var ls = await app.Remove(keyValue);
                result.Result(ls);
                return result;
            });

            api.MapGet("/dataItem/detail/{Id}", async (
           [FromServices] DataItemApplication app,
           string Id
           ) =>
            {
                var result = ResultValue.Current;
                result.Data = await app.DetailEntity(Id);
                return result;
            });

            // This GET route calls DetailEnabledMark and reports its outcome through Result.
            api.MapGet("/dataItem/detail/Enabled/{Id}", async (
         [FromServices] DataItemApplication app,
         string Id
         ) =>
            {
                var result = ResultValue.Current;
                var ls = await app.DetailEnabledMark(Id);
                result.Result(ls);
                return result;

            });

            // Despite the parameter name, the value is passed to DetailListByCode.
            api.MapGet("/dataItem/detail/list/{keyValue}", async (
[FromServices] DataItemApplication app,
string keyValue
) =>
            {
                var result = ResultValue.Current;
                result.Data = await app.DetailListByCode(keyValue);
                return result;
            });

            api.MapPost("/dataItem/detail/SaveForm", async ([FromServices] DataItemApplication app, [FromBody] DataItemDetailEntity entity) =>
            {
                var result = ResultValue.Current;
                var ls = await app.DetailSaveForm(entity);
                result.Result(ls);
                return result;
            });

            // DetailRemove's outcome is not passed to the result, so the response is returned as
            // taken from Current.
            api.MapDelete("/dataItem/detail/{keyValue}", async ([FromServices] DataItemApplication app, string keyValue) =>
            {
                var result = ResultValue.Current;
                await app.DetailRemove(keyValue);
                return result;
            });

            // Takes a JSON array of ids and calls the list overload of DetailRemove; as with the
            // single-id delete, nothing is set on the result.
            api.MapPost("/dataItem/detail/RemoveForm", async ([FromServices] DataItemApplication app, [FromBody] List<string> ids) =>
            {
                var result = ResultValue.Current;
                await app.DetailRemove(ids);
                return result;
            });
        }
    }
}
