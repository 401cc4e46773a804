using System.Security.Cryptography;

namespace Jalrano.AdminApplication.Extensions
{
    /// <summary>
    /// 随机码
    /// </summary>
    public static class RandomCode
    {
        /// <summary>
        /// 生成随机码
        /// </summary>
        /// <param name="length">长度</param>
        /// <param name="kind">1:数字 2:字母和数字</param>
        public static string CreateCode(int length, int kind)
        {
            var chars = kind == 1 ? "0123456789" : "0123456789ABCDEFGHIJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz";
            return RandomNumberGenerator.GetString(chars, length);
        }
    }
}
