namespace Jalrano.AdminApplication.Model
{
    /// <summary>
    /// 日期范围
    /// </summary>
    public class DateRangeModel
    {
        /// <summary> 开始日期 </summary>
        public DateTime StartDate { get; set; }
        /// <summary> 结束日期 </summary>
        public DateTime EndDate { get; set; }
    }
}
