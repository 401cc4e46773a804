using Jalrano.AdminApplication.Infrastructure.Entity;
using System.ComponentModel.DataAnnotations.Schema;

namespace Jalrano.AdminApplication.Entity
{
    /// <summary>
    /// 用户关系
    /// </summary>
    [Table("Base_UserRelation")]
    public class UserRelationEntity : BaseEntity
    {
        /// <summary>
        /// 用户主键
        /// </summary>
        public string UserId { get; set; }

        /// <summary>
        /// 分类
        /// </summary>
        public int Category { get; set; }

        /// <summary>
        /// 对象主键
        /// </summary>
        public string ObjectId { get; set; }

        /// <summary>
        /// 默认
        /// </summary>
        public int IsDefault { get; set; }

        /// <summary>
        /// 排序码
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
