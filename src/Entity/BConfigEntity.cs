using Jalrano.AdminApplication.Infrastructure.Entity;
using System.ComponentModel.DataAnnotations.Schema;

namespace Jalrano.AdminApplication.Entity
{
    /// <summary>
    /// 配置
    /// </summary>
    [Table("Base_Config")]
    public class BConfigEntity : BaseEntity
    {
        /// <summary>
        /// Key
        /// </summary>
        public string BName { get; set; }

        /// <summary>
        /// Value
        /// </summary>
        public string BValues { get; set; }

        /// <summary>
        /// 备注
        /// </summary>
        public string BMark { get; set; }

        /// <summary>
        /// 分组
        /// </summary>
        public string BGroup { get; set; }

        /// <summary>
        /// 创建人
        /// </summary>
        public string CreateUser { get; set; }

        /// <summary>
        /// 修改人
        /// </summary>
        public string ModifyUser { get; set; }

        /// <summary>
        /// 排序
        /// </summary>
        public float? Sort { get; set; }
    }
}
