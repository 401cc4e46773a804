/*
 * Carries one role's permission assignment: module, button and column ids as strings, plus a
 * string of authorization data.
 */
namespace Jalrano.AdminApplication.Model
{
    public class PermissionAuthorizeModel
    {
        public string RoleId { get; set; }
        public string ModuleIds { get; set; }
        public string ModuleButtonIds { get; set; }
        public string ModuleColumnIds { get; set; }
        public string AuthorizeDataJson { get; set; }
    }
}
