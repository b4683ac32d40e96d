/*
 * Fills the cryptor role without encrypting: both directions return the input unchanged, and the
 * async versions run the same pass-through on the thread pool.
 */
using Logic.Services.Abstractions;

namespace Logic.Helpers.Mock;

public class CryptorMock : ICryptor
{
    public CryptorMock()
    {

    }

    public string Encrypt(string text)
    {
        return text;
    }

    public string Decrypt(string text)
    {
        return text;
    }

    public async Task<string> EncryptAsync(string text)
    {
        return await Task.Run(() => Encrypt(text));
    }

    public async Task<string> DecryptAsync(string text)
    {
        return await Task.Run(() => Decrypt(text));
    }
}
