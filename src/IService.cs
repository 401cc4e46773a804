namespace Jalrano.AdminApplication;

/// <summary>
/// 服务标记接口（启动时按作用域注册）
/// </summary>
public interface IService
{
}
