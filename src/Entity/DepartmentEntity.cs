using Jalrano.AdminApplication.Infrastructure.Entity;
using System.ComponentModel.DataAnnotations.Schema;

namespace Jalrano.AdminApplication.Entity
{
    /// <summary>
    /// 部门
    /// </summary>
    [Table("Base_Department")]
    public class DepartmentEntity : BaseEntity
    {
        /// <summary>
        /// 机构主键
        /// </summary>
        public string OrganizeId { get; set; }

        /// <summary>
        /// 上级主键
        /// </summary>
        public string ParentId { get; set; }

        /// <summary>
        /// 编码
        /// </summary>
        public string EnCode { get; set; }

        /// <summary>
        /// 名称
        /// </summary>
        public string FullName { get; set; }

        /// <summary>
        /// 简称
        /// </summary>
        public string ShortName { get; set; }

        /// <summary>
        /// 性质
        /// </summary>
        public string Nature { get; set; }

        /// <summary>
        /// 主管主键
        /// </summary>
        public string ManagerId { get; set; }

        /// <summary>
        /// 主管
        /// </summary>
        public string Manager { get; set; }

        /// <summary>
        /// 外线联系电话
        /// </summary>
        public string OuterPhone { get; set; }

        /// <summary>
        /// 局线联系电话
        /// </summary>
        public string InnerPhone { get; set; }

        /// <summary>
        /// 电子邮箱
        /// </summary>
        public string Email { get; set; }

        /// <summary>
        /// 传真
        /// </summary>
        public string Fax { get; set; }

        /// <summary>
        /// 层次
        /// </summary>
        public int Layer { get; set; }

        /// <summary>
        /// 排序码
        /// </summary>
        public int SortCode { get; set; }

        /// <summary>
        /// 删除标记
        /// </summary>
        public int DeleteMark { get; set; }

        /// <summary>
        /// 备注
        /// </summary>
        public string Description { get; set; }

        /// <summary>
        /// 创建人Id
        /// </summary>
        public string CreateUserId { get; set; }

        /// <summary>
        /// 创建人名称
        /// </summary>
        public string CreateUserName { get; set; }

        /// <summary>
        /// 修改人Id
        /// </summary>
        public string ModifyUserId { get; set; }

        /// <summary>
        /// 修改人名称
        /// </summary>
        public string ModifyUserName { get; set; }
    }
}
