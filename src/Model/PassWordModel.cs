namespace Jalrano.AdminApplication.Model
{
    /// <summary>
    /// 修改当前登录用户密码
    /// </summary>
    public class PassWordModel
    {
        /// <summary> 原密码 </summary>
        public string OldPassword { get; set; }
        /// <summary> 新密码 </summary>
        public string NewPassword { get; set; }
    }
}
