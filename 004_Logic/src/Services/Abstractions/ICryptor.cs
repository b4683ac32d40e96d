/*
 * Encrypts and decrypts strings, offering both a synchronous and a Task-based form of each
 * operation.
 */
using System.Threading.Tasks;

namespace Logic.Services.Abstractions
{
    public interface ICryptor
    {
        string Encrypt(string text);
        string Decrypt(string text);
        Task<string> EncryptAsync(string text);
        Task<string> DecryptAsync(string text);
    }
}
