/*
 * Declares account operations: signing in with a user name and password to get a token model,
 * signing out, checking whether a user's session id is still valid, and loading the current user.
 */
using Jalrano.AdminApplication.Account.Model;
using Jalrano.AdminApplication.Entity;
using Microsoft.AspNetCore.Http;

namespace Jalrano.AdminApplication;

public interface IAccountService : IService
{
    Task<UserTokenModel> Login(string UserName, string Password);

    void Logout();
    /// <summary>
    /// 验证用户会话是否有效（强制用户下线）
    /// </summary>
    /// <param name="userId"></param>
    /// <param name="sessionId"></param>
    /// <returns></returns>
    bool IsSessionValid(string userId, string sessionId);
    /// <summary>
    /// 获取当前用户
    /// </summary>
    /// <returns></returns>
    Task<BaseUserEntity> GetCurrent();
}
