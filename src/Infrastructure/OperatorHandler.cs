/*
 * Resolves the signed-in user: the "Id" claim of the request's principal is looked up through
 * BaseUserService and copied into a new OperatorModel. Each read of Current repeats the query and
 * yields null when there is no request, no claim or no matching user.
 */
using Jalrano.AdminApplication.Infrastructure.Interface;
using Jalrano.AdminApplication.Infrastructure.Service;

namespace Jalrano.AdminApplication.Infrastructure
{
    /// <summary>
    /// 从请求的"Id"声明读取当前登录用户
    /// </summary>
    public class OperatorHandler(IHttpContextAccessor httpContextAccessor, BaseUserService userService) : IOperatorHandler
    {
        public OperatorModel Current
        {
            get
            {
                var userId = httpContextAccessor.HttpContext?.User.FindFirst("Id")?.Value;
                if (string.IsNullOrEmpty(userId))
                {
                    return null;
                }
                var user = userService.FindNoTracking().FirstOrDefault(t => t.Id == userId);
                if (user == null)
                {
                    return null;
                }
                // ISystem holds only for the account "System", compared case-sensitively.
                return new OperatorModel
                {
                    UserId = user.Id,
                    Account = user.Account,
                    UserName = user.FullName,
                    RoleId = user.RoleId,
                    Avatar = user.HeadIcon,
                    ISystem = user.Account == "System"
                };
            }
        }
    }
}
