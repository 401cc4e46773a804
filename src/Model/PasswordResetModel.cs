namespace Jalrano.AdminApplication.Model
{
    /// <summary>
    /// 重置用户密码
    /// </summary>
    public class PasswordResetModel
    {
        /// <summary> 用户Id </summary>
        public string UserId { get; set; }
        /// <summary> 密码 </summary>
        public string Password { get; set; }
        /// <summary> 确认密码 </summary>
        public string ConfirmPassword { get; set; }
    }
}
