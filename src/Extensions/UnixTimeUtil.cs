/*
 * Converts between DateTime and Unix timestamps as strings, in seconds when lv is 1 and in
 * milliseconds for any other value.
 */
using System;

namespace Jalrano.AdminApplication.Extensions
{
    public class UnixTimeUtil
    {
        public static DateTime UnixToDt(string unix, int lv = 1)
        {
            DateTimeOffset dateTimeOffset;
            if (lv == 1)
            {
                dateTimeOffset = DateTimeOffset.FromUnixTimeSeconds(long.Parse(unix));
            }
            else
            {
                dateTimeOffset = DateTimeOffset.FromUnixTimeMilliseconds(long.Parse(unix));
            }

            // The result is in local time, so converting a local DateTime with DtToUnix and back
            // gives the same instant.
            return dateTimeOffset.LocalDateTime;
        }

        public static string DtToUnix(DateTime time, int lv = 1)
        {
            // The implicit conversion treats a Local or Unspecified DateTime as local time, so
            // DateTime.Now maps to the correct epoch value.
            DateTimeOffset dateTimeOffset = time;
            long result = lv == 1 ? dateTimeOffset.ToUnixTimeSeconds() : dateTimeOffset.ToUnixTimeMilliseconds();//lev  1为秒级别时间戳 其他情况为毫秒 13位
            return result.ToString();
        }
    }
}
