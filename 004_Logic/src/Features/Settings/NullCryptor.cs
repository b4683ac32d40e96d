/*
 * Identity cryptor: every method returns its input unchanged. AppSetting compares its cryptor's
 * type with this class to set IsEncrypted, so settings built with it are stored as plain text.
 */
using System.Threading.Tasks;
using Logic.Services.Abstractions;

namespace Logic.Features.Settings;

public class NullCryptor : ICryptor
{
    public static NullCryptor Instance { get; } = new();

    public string Decrypt(string text)
    {
        return text;
    }

    public Task<string> DecryptAsync(string text)
    {
        return Task.FromResult(text);
    }

    public string Encrypt(string text)
    {
        return text;
    }

    public Task<string> EncryptAsync(string text)
    {
        return Task.FromResult(text);
    }
}
