// Stand-in for the maker's unpublished framework (Jalrano): MD5 of a text as lower-case hex.
using Jalrano.Crypto;

namespace Jalrano.Utility;

public static class MD5Hash
{
    public static string GetMd5(string text) => MD5Provider.GetMd5(text, false);
}
