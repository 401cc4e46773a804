using System.ComponentModel;

namespace Jalrano.AdminApplication.Enums
{
    /// <summary>
    /// 授权类型枚举
    /// </summary>
    public enum AuthorizeTypeEnum
    {
        /// <summary>
        /// 部门
        /// </summary>
        [Description("部门")]
        Department = 1,

        /// <summary>
        /// 角色
        /// </summary>
        [Description("角色")]
        Role = 2,

        /// <summary>
        /// 岗位
        /// </summary>
        [Description("岗位")]
        Post = 3,

        /// <summary>
        /// 职位
        /// </summary>
        [Description("职位")]
        Job = 4,

        /// <summary>
        /// 工作组
        /// </summary>
        [Description("工作组")]
        UserGroup = 5,

        /// <summary>
        /// 组织
        /// </summary>
        [Description("组织")]
        Organize = 6,
        /// <summary>
        /// 用户
        /// </summary>
        [Description("用户")]
        User = 7
    }
}
