/*
 * Returns start-up data for the admin front end at api/admin, for authenticated callers only. The
 * result holds a URL list and the route list built by PermissionApplication.
 */
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using VelteNo.Host.Controllers;

namespace Jalrano.AdminApplication.Api
{
    [Route("api/admin")]
    [Authorize]
    public class InitController : BaseAdminController
    {


        private readonly Application.PermissionApplication permissionApp;
        public InitController(Application.PermissionApplication permissionApp)
        {
            this.permissionApp = permissionApp;
        }

        [HttpGet]
        public async Task<ResultValue> Get()
        {
            ResultValue result = ResultValue.Current;
            result.Code = CodeStatus.Success;
            // The anonymous object serializes as urls and routes. The urls list is always empty
            // here, so clients get only routes from this endpoint.
            result.Data = new
            {
                urls = new List<string>(),
                routes = await permissionApp.RoutesList()
            };

            return result;
        }




    }
}
