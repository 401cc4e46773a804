namespace Jalrano.AdminApplication.Model
{
    /// <summary>
    /// 登录
    /// </summary>
    public class LoginViewModel
    {
        /// <summary> 账户 </summary>
        public string FullName { get; set; }
        /// <summary> 密码 </summary>
        public string Password { get; set; }
    }
}
