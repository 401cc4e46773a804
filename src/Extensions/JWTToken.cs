/*
 * Holds an access token string together with its expiry as a long.
 */
namespace Jalrano.AdminApplication.Extensions
{
    public class JWTToken
    {
        public string AccessToken { get; set; }
        public long Expires { get; set; }
    }
}
