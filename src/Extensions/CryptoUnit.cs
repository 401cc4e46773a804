/*
 * Provides password-based AES encryption and request signing. Encrypt and Decrypt hash the
 * password twice with SHA-1 and keep the first 16 bytes as the key, and they exchange ciphertext
 * as hex text. Decrypt therefore needs hex produced by Encrypt and the same password. GetSign
 * joins the data entries, secret and timestamp, escapes the result for URLs and takes its MD5,
 * which AppClientApplication.Verify compares with the caller's signature.
 */
using Jalrano.Crypto;
using System.Security.Cryptography;
using System.Text;

namespace Jalrano.AdminApplication.Extensions
{
    public class CryptoUnit
    {
        /// <summary> 获取密钥 </summary>
        /// <param name="password"></param>
        /// <returns></returns>
        public static byte[] GetKey(string password)
        {
            var sha = SHAProvider.Instance;
            // SHA-1 yields 20 bytes, and Take(16) trims them to the 16 bytes an AES-128 key needs.
            return sha.Sha1Bytes(sha.Sha1Bytes(password)).Take(16).ToArray();
        }

        public static string Encrypt(string context, string password)
        {
            var data = Encoding.UTF8.GetBytes(context);
            var key = GetKey(password);
            return Convert.ToHexString(AESProvider.Instance.EncryptBytes(data, key, null));
        }

        public static string Decrypt(string context, string password)
        {
            // Convert.FromHexString throws on odd-length or non-hex input, before any decryption
            // is attempted.
            byte[] buffer = Convert.FromHexString(context);
            var key = GetKey(password);
            var decrypted = AESProvider.Instance.DecryptBytes(buffer, key, null);
            return Encoding.UTF8.GetString(decrypted);
        }

        /// <summary> 生成签名 </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public static string GetSign(Dictionary<string, object> data, string appSecret, string ts)
        {
            string signString = "";
            string mapString = GetMapString(data);
            //拼接参数 data+secret+ts
            string str = mapString + "secret=" + appSecret + "ts=" + ts;
            string requestUrl = string.Empty;
            try
            {
                requestUrl = Uri.EscapeDataString(str);
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
            }
            try
            {
                signString = MD5Provider.GetMd5(requestUrl, true);
            }
            catch (Exception e)
            {
                Console.WriteLine(e.Message);
            }
            // If escaping or hashing throws, the message goes to the console and signString stays
            // empty.
            return signString;
        }


        private static string GetMapString(Dictionary<string, object> node)
        {
            StringBuilder sb = new StringBuilder();
            foreach (var item in node)
            {
                string key = item.Key;
                object value = item.Value;
                // Every entry, including the last, is followed by a comma. Values are appended as
                // their string form.
                sb.Append(key).Append('=').Append(value).Append(',');
            }
            return sb.ToString();
        }

    }
}
