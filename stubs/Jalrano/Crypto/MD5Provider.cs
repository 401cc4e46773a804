// Stand-in for the maker's unpublished framework (Jalrano): MD5 of a text as hex.
using System.Security.Cryptography;
using System.Text;

namespace Jalrano.Crypto;

public static class MD5Provider
{
    /// <summary> The MD5 of the UTF-8 text as 32 hex digits, upper case when upper is true. </summary>
    public static string GetMd5(string text, bool upper)
    {
        var hex = Convert.ToHexString(MD5.HashData(Encoding.UTF8.GetBytes(text ?? "")));
        return upper ? hex : hex.ToLowerInvariant();
    }
}
