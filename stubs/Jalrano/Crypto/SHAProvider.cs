// Stand-in for the maker's unpublished framework (Jalrano): SHA-1 digests.
using System.Security.Cryptography;
using System.Text;

namespace Jalrano.Crypto;

public class SHAProvider
{
    public static SHAProvider Instance { get; } = new SHAProvider();

    public byte[] Sha1Bytes(string text) => Sha1Bytes(Encoding.UTF8.GetBytes(text));

    public byte[] Sha1Bytes(byte[] data) => SHA1.HashData(data);
}
