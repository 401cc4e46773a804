/*
 * Serves the admin screen where role permissions are viewed and saved. Both actions hand the work
 * to the injected PermissionApplication and wrap its output in a ResultValue. The read action
 * joins the module/button tree with the keys the role already holds. The save action checks the
 * role id and then saves every list from the request model against that role.
 */
using Jalrano.AdminApplication.Application;
using Jalrano.AdminApplication.Model;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using System.Threading.Tasks;
using VelteNo.Host.Controllers;

namespace Jalrano.AdminApplication.Controller
{
    public class PermissionController : BaseAdminController
    {

        private readonly PermissionApplication permissionApp;

        public PermissionController(PermissionApplication permissionApp)
        {
            this.permissionApp = permissionApp;
        }


        [HttpGet("role/ModuleButtonTreeJson/{roleId}")]
        public async Task<ResultValue> ModuleButtonTreeJson(string roleId)
        {
            var result = ResultValue.Current;

            var treeData = await this.permissionApp.ModuleButtonTreeJson();

            // The two calls are awaited one after the other, and the client receives them together
            // as the button and tree properties of Data.
            var buttonkeys = await this.permissionApp.AuthorizedKeyList(roleId);

            result.Data = new { button = buttonkeys, tree = treeData };
            return result;
        }

        [HttpPost("role/SaveAuthorize")]
        public async Task<ResultValue> SaveAuthorize(PermissionAuthorizeModel model)
        {
            var roleId = model.RoleId;
            var moduleIds = model.ModuleIds;
            var moduleButtonIds = model.ModuleButtonIds;
            var moduleColumnIds = model.ModuleColumnIds;
            var authorizeDataJson = model.AuthorizeDataJson;

            var result = ResultValue.Current;
            // Only the role id is checked: a null or empty value returns an error code without
            // saving. The id lists and the JSON are passed on unchecked.
            if (string.IsNullOrEmpty(roleId))
            {
                result.Code = CodeStatus.Error;
                result.Msg = "数据不合法";
                return result;
            }

            // The authorize type is fixed to Role, so this endpoint never saves grants for any
            // other type.
            await this.permissionApp.SaveAuthorize(AuthorizeTypeEnum.Role, roleId, moduleIds, moduleButtonIds, moduleColumnIds, authorizeDataJson);
            return result;
        }

    }
}
