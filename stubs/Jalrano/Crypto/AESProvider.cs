// Stand-in for the maker's unpublished framework (Jalrano): AES (CBC, PKCS7); a null iv is all zeros.
using System.Security.Cryptography;

namespace Jalrano.Crypto;

public class AESProvider
{
    public static AESProvider Instance { get; } = new AESProvider();

    public byte[] EncryptBytes(byte[] data, byte[] key, byte[] iv)
    {
        using var aes = Create(key);
        return aes.EncryptCbc(data, iv ?? new byte[16]);
    }

    public byte[] DecryptBytes(byte[] data, byte[] key, byte[] iv)
    {
        using var aes = Create(key);
        return aes.DecryptCbc(data, iv ?? new byte[16]);
    }

    private static Aes Create(byte[] key)
    {
        var aes = Aes.Create();
        aes.Key = key;
        return aes;
    }
}
