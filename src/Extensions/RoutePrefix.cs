namespace Jalrano.AdminApplication.Extensions;

/// <summary>
/// 接口前缀配置
/// </summary>
public static class RoutePrefix
{
    /// <summary>
    /// 接口前缀
    /// </summary>
    public const string Name = "";
}
