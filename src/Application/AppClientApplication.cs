/*
 * Checks signed requests from app clients. Verify finds the client by app key, rejects a timestamp
 * more than ten minutes from now in either direction, and rebuilds the signature with
 * CryptoUnit.GetSign from the same data, secret and timestamp. It then compares that signature
 * with the one supplied.
 */
using Jalrano.AdminApplication.Entity;
using Jalrano.AdminApplication.Extensions;
using Jalrano.AdminApplication.Service.AppClient;
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Threading.Tasks;

namespace Jalrano.AdminApplication.Application
{
    public class AppClientApplication : IService
    {
        private readonly AppClientService appClientService;
        public AppClientApplication(AppClientService appClientService)
        {
            this.appClientService = appClientService;
        }

        /// <summary> 签名验证 </summary> 
        /// <param name="sign">签名</param>
        /// <param name="ts">时间</param>
        /// <returns></returns>
        public async Task<bool> Verify(string sign, string appKey, string ts, Dictionary<string, object> data)
        {

            var app = await appClientService.GetKey(appKey);  //从数据库中获取 Appkey,appSecret,应用id 
            // An unknown app key throws rather than returning false.
            ArgumentNullException.ThrowIfNull(app, nameof(appKey));
            var appSecret = app.AppSecret;
            var now = DateTime.Now;
            // The current time is taken in Unix seconds, the DtToUnix default, so ts must also be
            // in seconds.
            var nowUnix=UnixTimeUtil.DtToUnix(now);
            if (!CompareTimestamps(ts, nowUnix, 10)) //10 分钟
            {
                return false;
            }
          

            var signString = CryptoUnit.GetSign(data, appSecret, ts);

            return sign == signString;
        }



        private bool CompareTimestamps(string timestamp1, string timestamp2, int deltaMinutes)
        {
            // long.Parse throws on a non-numeric timestamp, so a malformed ts surfaces as an
            // exception, not as false.
            DateTime dateTime1 = DateTimeOffset.FromUnixTimeSeconds(long.Parse(timestamp1)).UtcDateTime;
            DateTime dateTime2 = DateTimeOffset.FromUnixTimeSeconds(long.Parse(timestamp2)).UtcDateTime;

            TimeSpan timeDifference = dateTime1 - dateTime2;//时间差
            // Duration makes the check symmetric. A difference of 9 minutes either way passes,
            // exactly 10 passes, and 11 fails.
            TimeSpan timeDelta = timeDifference.Duration();
            TimeSpan maxDeltaTime = TimeSpan.FromMinutes(deltaMinutes);

            if (timeDelta <= maxDeltaTime)
            {
                return true;
            }

            return false;
        }

    }

}
