/*
 * Builds the start-up payload for the client. It holds a fixed home link, the site name and logo
 * from the webName and webLogo settings, the menu from PermissionApplication.RoutesList, and the
 * signed-in user's name and avatar from IOperatorHandler.Current.
 */
using Jalrano.AdminApplication.Infrastructure.Interface;
using Jalrano.AdminApplication.Infrastructure.Service;
using Microsoft.AspNetCore.Http;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Jalrano.AdminApplication.Application
{
    public class ClientsDataApplication : IService
    {
        private readonly PermissionApplication permissionApplication;
        private readonly IOperatorHandler operatorHandler;
        private readonly BConfigApplication configApplication;

        public ClientsDataApplication(PermissionApplication permissionApplication, IOperatorHandler operatorHandler, BConfigApplication configApplication)
        {
            this.permissionApplication = permissionApplication;
            this.operatorHandler = operatorHandler;
            this.configApplication = configApplication;
        }

        public async Task<object> Init()
        {
            List<string> list = new List<string>() { "webName", "webLogo" };
            var dict = await configApplication.FindComEntity(list);
            // When a setting is missing, FirstOrDefault yields a default pair whose Value is null,
            // so title or image is sent as null rather than failing.
            var name = dict.FirstOrDefault(t => t.Key == "webName").Value;
            var logo = dict.FirstOrDefault(t => t.Key == "webLogo").Value;

            // Current is read without a null check, so Init expects a signed-in operator; with
            // none, reading UserName throws.
            var current = operatorHandler.Current;
            return new
            {
                homeInfo = new
                {
                    title = "首页",
                    href = "/Home/Desktop"
                },
                logoInfo = new
                {
                    title = name,
                    image = logo,
                    href = "/"
                },
                menuInfo = await permissionApplication.RoutesList(),
                userInfo = new
                {
                    userName = current.UserName,
                    photoPath = current.Avatar
                }
            };
        }
    }
}
