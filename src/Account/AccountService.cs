/*
 * Authenticates admin users, issues a one-day JWT that carries a fresh session ID, and keeps one
 * active session per user in an in-memory cache keyed by user ID. Login finds the user by account,
 * hashes the supplied password with that user's stored key, and hands a match to GetToken, which
 * replaces any cached session with the new one. IsSessionValid checks a presented session ID
 * against the cached one, so issuing a new token makes older session IDs fail. Logout and
 * GetCurrent read the "Id" claim of the current HTTP request's user.
 */
using Jalrano.AdminApplication.Account.Model;
using Jalrano.AdminApplication.Entity;
using Jalrano.AdminApplication.Extensions;
using Jalrano.AdminApplication.Model;
using Jalrano.AdminApplication.Service.Account.Model;
using Jalrano.AdminApplication.User;
using Jalrano.Utility;
using Microsoft.AspNetCore.Http;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Caching.Memory;
using Microsoft.Extensions.Logging;
using System;
using System.IdentityModel.Tokens.Jwt;
using System.Linq;
using System.Security.Claims;
using System.Threading.Tasks;

namespace Jalrano.AdminApplication.Account
{
    public class AccountService : IAccountService
    {
        private readonly ILogger<AccountService> _logger;
        private readonly BaseUserService _userService;
        private readonly IMemoryCache _cache;
        private readonly IHttpContextAccessor _httpContextAccessor;

        public AccountService(ILogger<AccountService> logger, BaseUserService userService, IMemoryCache cache, IHttpContextAccessor httpContextAccessor)
        {
            _userService = userService;
            _logger = logger;
            _cache = cache;
            _httpContextAccessor = httpContextAccessor;
        }

        /// <summary>
        /// Each user has at most one cache entry, so removing it drops every session for that user.
        /// </summary>
        private void InvalidateAllSessions(string userId)
        {
            _cache.Remove(userId);
        }
        /// <summary>
        /// When nothing is cached, ss stays null and the check fails unless sessionId is also null;
        /// with cached "a1", "a1" passes and "b2" fails.
        /// </summary>
        public bool IsSessionValid(string userId, string sessionId)
        {
            _cache.TryGetValue(userId, out string ss);
            return ss == sessionId;
        }

        public void AddSession(string userId, string sessionId)
        {
             // Set overwrites any existing entry and gives it no expiry, so the latest session ID
             // replaces the previous one.
             _cache.Set(userId, sessionId);
        }
        private UserTokenModel GetToken(BaseUserEntity user)
        {

            var session_id = Guid.NewGuid().ToString("n"); // 新会话ID；
            // The old session is cleared before the new ID is stored by AddSession below.
            InvalidateAllSessions(user.Id);
            JWTTokenOptions audienceConfig = new JWTTokenOptions();
            var claims = new Claim[]
            {
               new Claim("Id", user.Id),
               new Claim("account", user.Account),
               new Claim("seesionid", session_id)// 携带会话ID；
            };

            // The token is valid from now for one day and carries the user ID, account and new
            // session ID as claims.
            JwtSecurityToken jst = new JwtSecurityToken(audienceConfig.Issuer, audienceConfig.Audience, claims, DateTime.Now, DateTime.Now.AddDays(1), audienceConfig.Credentials);

            string token = new JwtSecurityTokenHandler().WriteToken(jst);
            // ValidTo is UTC, and the Unix-millisecond value sent to the client is the same
            // instant whether or not it is converted to local time.
            DateTimeOffset tokenExpireTime = TimeZoneInfo.ConvertTimeFromUtc(jst.ValidTo, TimeZoneInfo.Local);
            UserTokenModel UserTokenModel = new UserTokenModel()
            {
                Token = new TokenView { Token = token, ExpireTime = tokenExpireTime.ToUnixTimeMilliseconds().ToString() },
                UserModel = new UserModel
                {
                    UserId = user.Id,
                    Account = user.Account,
                    NickName = user.NickName,
                    HeadIcon=user.HeadIcon,
                    Gender=user.Gender,
                    RoleId=user.RoleId
                }
            };
            AddSession(user.Id, session_id);
            return UserTokenModel;
        }
        /// <summary>
        /// 登录
        /// </summary>
        public async Task<UserTokenModel> Login(string UserName, string Password)
        {

            var UserEntity = await _userService.Find().Where(t => t.Account == UserName).FirstOrDefaultAsync();

            if (UserEntity == null)
            {
                // The same message is used for an unknown account and a wrong password, so the
                // caller cannot tell which check failed.
                throw new Exception("账号或者密码错误");
            }

            // The hash input is the plain password followed by the user's Secretkey, and the
            // result is compared with the stored string.
            var pwdMd5 = MD5Hash.GetMd5(Password + UserEntity.Secretkey);

            if (pwdMd5 == UserEntity.Password)
            {
                return GetToken(UserEntity);
            }
            else
            {
                throw new Exception("账号或者密码错误");
            }
        }

        /// <summary>
        /// 退出登录（结束当前用户的会话）
        /// </summary>
        public void Logout()
        {
            // A missing claim yields null, and no cache entry is then removed.
            var userId = _httpContextAccessor.HttpContext.User.FindFirst("Id")?.Value;
            if (!string.IsNullOrEmpty(userId))
            {
                InvalidateAllSessions(userId);
            }
        }

        public async Task<BaseUserEntity> GetCurrent()
        {
            var UserId = _httpContextAccessor.HttpContext.User.FindFirst("Id")?.Value;
            if (string.IsNullOrEmpty(UserId))
            {
                // A request without an "Id" claim raises this exception.
                throw new Exception("缓存失效");
            }
            // Returns null when no user has that ID.
            return await _userService.Find().Where(t=>t.Id== UserId).FirstOrDefaultAsync();
        }
    }

}
