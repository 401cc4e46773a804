using Microsoft.IdentityModel.Tokens;
using System.Text;

namespace Jalrano.AdminApplication.Extensions
{
    /// <summary>
    /// JWT令牌配置（签发与验证共用）
    /// </summary>
    public class JWTTokenOptions
    {
        /// <summary> 签发者 </summary>
        public string Issuer { get; } = "Jalrano.AdminApplication";
        /// <summary> 接收者 </summary>
        public string Audience { get; } = "Jalrano.AdminApplication.Client";
        /// <summary> 签名密钥 </summary>
        public SymmetricSecurityKey Key { get; } = new SymmetricSecurityKey(Encoding.UTF8.GetBytes("Jalrano.AdminApplication.JwtSigningKey.2024"));
        /// <summary> 签名凭据(HMAC-SHA256) </summary>
        public SigningCredentials Credentials => new SigningCredentials(Key, SecurityAlgorithms.HmacSha256);
    }
}
