namespace Jalrano.AdminApplication.Model
{
    /// <summary>
    /// 角色授权
    /// </summary>
    public class PermissionModel
    {
        /// <summary> 角色Id </summary>
        public string RoleId { get; set; }
        /// <summary> 菜单Id </summary>
        public List<string> ModuleIds { get; set; }
    }
}
