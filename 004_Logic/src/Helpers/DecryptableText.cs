/*
 * Holds a text that is decrypted at most once. Decrypt overwrites Value with the cryptor's output
 * and sets Decrypted, so later calls, even with another cryptor, return the stored result
 * unchanged.
 */
using Logic.Services.Abstractions;

namespace Logic.Helpers;

public class DecryptableText
{
    public string Value { get; private set; }
    public bool Decrypted { get; private set; }

    public DecryptableText(string value)
    {
        Value = value;
    }

    public void Decrypt(ICryptor cryptor)
    {
        if (Decrypted)
        {
            return;
        }

        Value = cryptor.Decrypt(Value);
        Decrypted = true;
    }

    public string GetDecryptedValue(ICryptor cryptor)
    {
        Decrypt(cryptor);
        return Value;
    }
}
