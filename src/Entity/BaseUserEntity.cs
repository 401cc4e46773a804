using Jalrano.AdminApplication.Infrastructure.Entity;
using System.ComponentModel.DataAnnotations.Schema;

namespace Jalrano.AdminApplication.Entity
{
    /// <summary>
    /// 用户
    /// </summary>
    [Table("Base_User")]
    public class BaseUserEntity : BaseEntity
    {
        /// <summary>
        /// 工号
        /// </summary>
        public string EnCode { get; set; }

        /// <summary>
        /// 账户
        /// </summary>
        public string Account { get; set; }

        /// <summary>
        /// 密码（MD5(明文+密钥)）
        /// </summary>
        public string Password { get; set; }

        /// <summary>
        /// 密码密钥
        /// </summary>
        public string Secretkey { get; set; }

        /// <summary>
        /// 姓名
        /// </summary>
        public string FullName { get; set; }

        /// <summary>
        /// 呢称
        /// </summary>
        public string NickName { get; set; }

        /// <summary>
        /// 头像
        /// </summary>
        public string HeadIcon { get; set; }

        /// <summary>
        /// 性别(1:男 2:女)
        /// </summary>
        public int? Gender { get; set; }

        /// <summary>
        /// 生日
        /// </summary>
        public DateTime? Birthday { get; set; }

        /// <summary>
        /// 手机
        /// </summary>
        public string Mobile { get; set; }

        /// <summary>
        /// 角色主键
        /// </summary>
        public string RoleId { get; set; }
    }
}
