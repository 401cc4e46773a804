using Jalrano.AdminApplication.Infrastructure.Entity;
using System.ComponentModel.DataAnnotations.Schema;

namespace Jalrano.AdminApplication.Entity
{
    /// <summary>
    /// 日志
    /// </summary>
    [Table("Base_AppLog")]
    public class AppLogEntity : BaseEntity
    {
        /// <summary>
        /// 应用
        /// </summary>
        public string Application { get; set; }

        /// <summary>
        /// 记录时间
        /// </summary>
        public DateTime Logged { get; set; }

        /// <summary>
        /// 记录器
        /// </summary>
        public string Logger { get; set; }

        /// <summary>
        /// 内容
        /// </summary>
        public string Message { get; set; }
    }
}
