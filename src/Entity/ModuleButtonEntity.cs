using Jalrano.AdminApplication.Infrastructure.Entity;
using System.ComponentModel.DataAnnotations.Schema;

namespace Jalrano.AdminApplication.Entity
{
    /// <summary>
    /// 菜单按钮
    /// </summary>
    [Table("Base_ModuleButton")]
    public class ModuleButtonEntity : BaseEntity
    {
        /// <summary>
        /// 菜单主键
        /// </summary>
        public string ModuleId { get; set; }

        /// <summary>
        /// 上级主键
        /// </summary>
        public string ParentId { get; set; }

        /// <summary>
        /// 图标
        /// </summary>
        public string Icon { get; set; }

        /// <summary>
        /// 编码
        /// </summary>
        public string EnCode { get; set; }

        /// <summary>
        /// 名称
        /// </summary>
        public string FullName { get; set; }

        /// <summary>
        /// 请求地址
        /// </summary>
        public string ActionAddress { get; set; }

        /// <summary>
        /// 排序码
        /// </summary>
        public int SortCode { get; set; }
    }
}
