using Jalrano.AdminApplication.Infrastructure.Entity;
using System.ComponentModel.DataAnnotations.Schema;

namespace Jalrano.AdminApplication.Entity
{
    /// <summary>
    /// 菜单
    /// </summary>
    [Table("Base_Module")]
    public class ModuleEntity : BaseEntity
    {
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
        /// 图标
        /// </summary>
        public string Icon { get; set; }

        /// <summary>
        /// 导航地址
        /// </summary>
        public string UrlAddress { get; set; }

        /// <summary>
        /// 导航目标
        /// </summary>
        public string Target { get; set; }

        /// <summary>
        /// 菜单类型(0:菜单 1:按钮)
        /// </summary>
        public int MenuType { get; set; }

        /// <summary>
        /// 允许展开
        /// </summary>
        public int AllowExpand { get; set; }

        /// <summary>
        /// 是否公开
        /// </summary>
        public int IsPublic { get; set; }

        /// <summary>
        /// 允许编辑
        /// </summary>
        public int AllowEdit { get; set; }

        /// <summary>
        /// 允许删除
        /// </summary>
        public int AllowDelete { get; set; }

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
