namespace Jalrano.AdminApplication.Extensions;

/// <summary>
/// 权限配置
/// </summary>
public static class Permissions
{
    /// <summary>
    /// 权限名称
    /// <para>授权时需要的配置</para>
    /// </summary>
    public const string Name = "Permission";

    /// <summary>
    /// true:使用ids4   false:使用jwt
    /// </summary>
    public static bool IsUseIds4 = false;
}
