using Jalrano.AdminApplication.Infrastructure.Entity;
using System.ComponentModel.DataAnnotations.Schema;

namespace Jalrano.AdminApplication.Entity
{
    /// <summary>
    /// 数据字典分类
    /// </summary>
    [Table("Base_DataItem")]
    public class DataItemEntity : BaseEntity
    {
        /// <summary>
        /// 父节点
        /// </summary>
        public string ParentId { get; set; }

        /// <summary>
        /// 编码
        /// </summary>
        public string ItemCode { get; set; }

        /// <summary>
        /// 名称
        /// </summary>
        public string ItemName { get; set; }

        /// <summary>
        /// 是否有子级
        /// </summary>
        public int IsTree { get; set; }

        /// <summary>
        /// 启用导航
        /// </summary>
        public int IsNav { get; set; }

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
