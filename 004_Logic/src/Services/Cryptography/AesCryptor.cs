using System.Security.Cryptography;
using System.Text;
using Logic.HelperModels;
using Logic.Services.Abstractions;

namespace Logic.Services.Cryptography;

/// <summary>
/// AES-256 (CBC, PKCS7) with a key derived from a placeholder secret. Encrypt puts a random IV in
/// front of the cipher text and returns Base64; Decrypt reads that form back, so it decodes only
/// what this class encrypted; a null text is handed back as null. A text it cannot decode raises
/// ZenrenexException (err_cryptError).
/// </summary>
public class AesCryptor : ICryptor
{
    private const string KeySecret = "AES_KEY_PLACEHOLDER";

    private static readonly byte[] Key = SHA256.HashData(Encoding.UTF8.GetBytes(KeySecret));

    public string Encrypt(string text)
    {
        using var aes = Aes.Create();
        aes.Key = Key;
        aes.GenerateIV();

        var plain = Encoding.UTF8.GetBytes(text);
        var cipher = aes.EncryptCbc(plain, aes.IV);

        var result = new byte[aes.IV.Length + cipher.Length];
        aes.IV.CopyTo(result, 0);
        cipher.CopyTo(result, aes.IV.Length);
        return Convert.ToBase64String(result);
    }

    public string Decrypt(string text)
    {
        if (text is null) return null;
        try
        {
            var data = Convert.FromBase64String(text);
            using var aes = Aes.Create();
            aes.Key = Key;

            var ivLength = aes.BlockSize / 8;
            var iv = data.AsSpan(0, ivLength);
            var cipher = data.AsSpan(ivLength);
            var plain = aes.DecryptCbc(cipher, iv);
            return Encoding.UTF8.GetString(plain);
        }
        catch (Exception ex) when (ex is FormatException or CryptographicException or ArgumentException)
        {
            throw new ZenrenexException("The text could not be decrypted", "err_cryptError", ex);
        }
    }

    public Task<string> EncryptAsync(string text)
    {
        return Task.Run(() => Encrypt(text));
    }

    public Task<string> DecryptAsync(string text)
    {
        return Task.Run(() => Decrypt(text));
    }
}
