/*
 * Defines an extension method on a route group whose body registers no endpoints.
 */
using Jalrano.AdminApplication.Databases;
using Jalrano.Models;
using Microsoft.AspNetCore.Mvc;

namespace Jalrano.AdminApplication.Api
{
    public static class InstallController
    {
        public static void InstallExtent(this RouteGroupBuilder api)
        {
 
        }
    }
}
