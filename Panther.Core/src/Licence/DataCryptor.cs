/*
 * Encrypts and decrypts byte arrays with AES, using a key and IV derived from a caller-supplied
 * password string and a fixed salt. Both methods derive the key and IV the same way, so the output
 * of EncryptData can be reversed by DecryptData when given the same string.
 */
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;

namespace Panther.Core.Licence;

public sealed class DataCryptor
{
    private readonly byte[] _salt = new byte[] { 0x01, 0x02, 0x03, 0x04, 0x05, 0x06, 0x07, 0x08 };

    public byte[] EncryptData(byte[] bytes, string publicKey)
    {
        using var aes = Aes.Create();
        // Successive GetBytes calls continue one derived stream, so the key must be taken before
        // the IV here and in DecryptData, or the two methods would not produce matching values.
        var pdb = new PasswordDeriveBytes(publicKey, _salt);
        aes.Key = pdb.GetBytes(32);
        aes.IV = pdb.GetBytes(16);
        using var ms = new MemoryStream();
        using var cs = new CryptoStream(ms, aes.CreateEncryptor(), CryptoStreamMode.Write);
        cs.Write(bytes, 0, bytes.Length);
        // Closing the stream flushes the final padded block into the memory stream; reading the
        // array before this would lose the last block.
        cs.Close();

        return ms.ToArray();
    }

    public byte[] DecryptData(byte[] cipherBytes, string publicKey)
    {
        using var aes = Aes.Create();
        var pdb = new PasswordDeriveBytes(publicKey, _salt);
        aes.Key = pdb.GetBytes(32);
        aes.IV = pdb.GetBytes(16);
        using var ms = new MemoryStream();
        using var cs = new CryptoStream(ms, aes.CreateDecryptor(), CryptoStreamMode.Write);
        cs.Write(cipherBytes, 0, cipherBytes.Length);
        // Padding is checked when the stream is closed, so a wrong password or corrupt input fails
        // here rather than at Write.
        cs.Close();

        return ms.ToArray();
    }
}
