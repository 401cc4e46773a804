using Jalrano.AdminApplication.Infrastructure.Entity;
using System.ComponentModel.DataAnnotations.Schema;

namespace Jalrano.AdminApplication.Entity
{
    /// <summary>
    /// 数据字典明细
    /// </summary>
    [Table("Base_DataItemDetail")]
    public class DataItemDetailEntity : BaseEntity
    {
        /// <summary>
        /// 字典分类主键
        /// </summary>
        public string ItemId { get; set; }

        /// <summary>
        /// 上级主键
        /// </summary>
        public string ParentId { get; set; }

        /// <summary>
        /// 字典编码
        /// </summary>
        public string ItemCode { get; set; }

        /// <summary>
        /// 名称
        /// </summary>
        public string ItemName { get; set; }

        /// <summary>
        /// 值
        /// </summary>
        public string ItemValue { get; set; }

        /// <summary>
        /// 快速查询
        /// </summary>
        public string QuickQuery { get; set; }

        /// <summary>
        /// 拼音简码
        /// </summary>
        public string SimpleSpelling { get; set; }

        /// <summary>
        /// 默认
        /// </summary>
        public int IsDefault { get; set; }

        /// <summary>
        /// 排序码
        /// </summary>
        public int SortCode { get; set; }

        /// <summary>
        /// 删除标记
        /// </summary>
        public int DeleteMark { get; set; }

        /// <summary>
        /// 说明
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
