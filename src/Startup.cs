/*
 * Registers the services this module needs: a memory cache, JWT bearer authentication with a
 * per-request session check, and BaseDbContext bound to the database provider named in
 * configuration. ConfigureServices sets up authentication first. It then picks MySQL or SQL Server
 * from the DBType connection string and returns right after registering one of them.
 */
using Jalrano.AdminApplication.Extensions;
using Jalrano.AdminApplication.Service;
using Jalrano.Models;
using Microsoft.AspNetCore.Authentication.JwtBearer;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.IdentityModel.Tokens;
using Pomelo.EntityFrameworkCore.MySql.Infrastructure;

namespace Jalrano.AdminApplication
{
    public class Startup : IAppStartup
    {
        public void ConfigureServices(IServiceCollection services, IConfiguration configuration)
        {
            services.AddMemoryCache();
            JWTTokenOptions jwtTokenOptions = new JWTTokenOptions();
            services.AddAuthentication(JwtBearerDefaults.AuthenticationScheme)
                .AddJwtBearer(JwtBearerDefaults.AuthenticationScheme, o =>
                {
                    // A token passes only if it is signed with the configured key, issued by the
                    // expected issuer for the expected audience, and not expired; ClockSkew lets
                    // it stay valid up to five minutes past expiry.
                    o.TokenValidationParameters = new TokenValidationParameters
                    {
                        ValidateIssuerSigningKey = true,
                        IssuerSigningKey = jwtTokenOptions.Key,
                        ValidateIssuer = true,
                        ValidIssuer = jwtTokenOptions.Issuer,
                        ValidateAudience = true,
                        ValidAudience = jwtTokenOptions.Audience,
                        ValidateLifetime = true,
                        ClockSkew = TimeSpan.FromMinutes(5)
                    };
                    o.Events = new JwtBearerEvents
                    {
                        // 会话已结束（退出登录或再次登录）的令牌不再有效
                        OnTokenValidated = context =>
                        {
                            // This hook runs after the token checks pass and resolves
                            // IAccountService from the request's services.
                            var accountService = context.HttpContext.RequestServices.GetRequiredService<IAccountService>();
                            // The claims Id and seesionid are read as they stand. A missing claim
                            // passes null to IsSessionValid, and a false result fails
                            // authentication.
                            if (!accountService.IsSessionValid(context.Principal.FindFirst("Id")?.Value, context.Principal.FindFirst("seesionid")?.Value))
                            {
                                context.Fail("会话已失效");
                            }
                            return Task.CompletedTask;
                        }
                    };
                });
            string connstr = configuration.GetConnectionString("DefaultConnection");
            string dbtype = configuration.GetConnectionString("DBType");
            // DBType must be configured or startup throws; lowercasing lets MySql or MSSQL match
            // as well.
            ArgumentNullException.ThrowIfNull(dbtype, nameof(dbtype));
            dbtype = dbtype.ToLower();
            if (dbtype == "mysql")
            {
                services.AddDbContext<BaseDbContext>(options =>
                {
                    // The server version is given explicitly, so Pomelo does not connect to detect
                    // it.
                    options.UseMySql(connstr, new MySqlServerVersion(new Version(5, 7, 18)));
                });
                return;
            }
            if (dbtype == "mssql")
            {
                services.AddDbContext<BaseDbContext>(options =>
                {
                    options.UseSqlServer(connstr);
                });
                return;
            }
            // Any other provider name stops startup with this exception.
            throw new Exception(dbtype + " DB type not supported");
        }
    }
}
