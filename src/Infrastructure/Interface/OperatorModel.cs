namespace Jalrano.AdminApplication.Infrastructure.Interface
{
    /// <summary>
    /// 操作人信息
    /// </summary>
    public class OperatorModel
    {
        /// <summary> 用户Id </summary>
        public string UserId { get; set; }
        /// <summary> 账户 </summary>
        public string Account { get; set; }
        /// <summary> 姓名 </summary>
        public string UserName { get; set; }
        /// <summary> 角色ID </summary>
        public string RoleId { get; set; }
        /// <summary> 头像 </summary>
        public string Avatar { get; set; }
        /// <summary> 系统账户（可见全部菜单） </summary>
        public bool ISystem { get; set; }
    }
}
