using Jalrano.AdminApplication.Entity;

namespace Jalrano.AdminApplication.BaseUser.Model
{
    /// <summary>
    /// 用户数据
    /// </summary>
    public class BaseUserModel
    {
        /// <summary> 用户Id </summary>
        public string Id { get; set; }
        /// <summary> 账户名 </summary>
        public string Account { get; set; }
        /// <summary> 真实名称 </summary>
        public string RealName { get; set; }
        /// <summary> 昵称 </summary>
        public string NickName { get; set; }
        /// <summary> 头像 </summary>
        public string HeadIcon { get; set; }
        /// <summary> 性别(1:男 2:女) </summary>
        public int? Gender { get; set; }
        /// <summary> 生日 </summary>
        public DateTime? Birthday { get; set; }
        /// <summary> 手机 </summary>
        public string Mobile { get; set; }

        public BaseUserEntity ToEntity()
        {
            return new BaseUserEntity
            {
                Id = Id,
                Account = Account,
                FullName = RealName,
                NickName = NickName,
                HeadIcon = HeadIcon,
                Gender = Gender,
                Birthday = Birthday,
                Mobile = Mobile
            };
        }
    }
}
