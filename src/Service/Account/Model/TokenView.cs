namespace Jalrano.AdminApplication.Service.Account.Model
{
    public class TokenView
    {
        /// <summary> Token </summary>
        public string Token { get; set; }
        /// <summary> 到期时间 </summary>
        public string ExpireTime { get; set; }
    }
}
