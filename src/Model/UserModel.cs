using System;

namespace Jalrano.AdminApplication.Model
{
    public class UserModel
    {
        /// <summary> 用户Id </summary>
        public string UserId { get; set; }
        /// <summary> 工号 </summary>
        public string EnCode { get; set; }
        /// <summary> 账户 </summary>
        public string Account { get; set; }
        /// <summary> 密码 </summary>
        public string Password { get; set; }
        /// <summary> 姓名 </summary>
        public string RealName { get; set; }
        /// <summary> 呢称 </summary>
        public string NickName { get; set; }
        /// <summary> 头像 </summary>
        public string HeadIcon { get; set; }
        /// <summary> 性别(1:男 2:女) </summary>
        public int? Gender { get; set; }
        /// <summary> 生日 </summary>
        public DateTime? Birthday { get; set; }
        /// <summary> 手机 </summary>
        public string Mobile { get; set; }
        /// <summary> 座机电话 </summary>
        public string Telephone { get; set; }
        /// <summary> E-Mail </summary>
        public string Email { get; set; }
        /// <summary> 排序 </summary>
        public int? SortCode { get; set; }
        /// <summary> 启用标记(1.启用 0.禁用) </summary>
        public int? EnabledMark { get; set; }
        /// <summary> 备注 </summary>
        public string Description { get; set; }
        /// <summary> 角色ID </summary>
        public string RoleId { get; set; }
        /// <summary> 角色名称 </summary>
        public string RoleName { get; set; }

    }
}
