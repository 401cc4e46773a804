using Jalrano.AdminApplication.Infrastructure.Entity;
using System.ComponentModel.DataAnnotations.Schema;

namespace Jalrano.AdminApplication.Entity
{
    /// <summary>
    /// 授权
    /// </summary>
    [Table("Base_Authorize")]
    public class AuthorizeEntity : BaseEntity
    {
        /// <summary>
        /// 数据对象类型
        /// </summary>
        public int Category { get; set; }

        /// <summary>
        /// 数据对象Id
        /// </summary>
        public string ObjectId { get; set; }

        /// <summary>
        /// 数据项类型(1:菜单 2:按钮)
        /// </summary>
        public int ItemType { get; set; }

        /// <summary>
        /// 数据项Id
        /// </summary>
        public string ItemId { get; set; }

        /// <summary>
        /// 排序号
        /// </summary>
        public int SortCode { get; set; }

        /// <summary>
        /// 创建人Id
        /// </summary>
        public string CreateUserId { get; set; }

        /// <summary>
        /// 创建人名称
        /// </summary>
        public string CreateUserName { get; set; }
    }
}
