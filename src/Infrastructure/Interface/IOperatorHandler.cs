namespace Jalrano.AdminApplication.Infrastructure.Interface
{
    /// <summary>
    /// 当前操作人
    /// </summary>
    public interface IOperatorHandler
    {
        /// <summary>
        /// 当前登录用户，未登录时为null
        /// </summary>
        OperatorModel Current { get; }
    }
}
