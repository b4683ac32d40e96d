/*
 * One named, typed setting that moves between memory and stored text: Load decrypts and then
 * deserializes text into the value, SaveAndSerialize serializes and then encrypts it, and Value
 * falls back to the default whenever HasValue is false. The cryptor decides encryption;
 * NullCryptor marks the setting as unencrypted. A failed load clears the value instead of
 * throwing.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using FluentResults;
using Logic.Services.Abstractions;

namespace Logic.Features.Settings;

public class AppSetting<T>(string key, T defaultValue, string? description, ICryptor cryptor, AppSettingSerializer serializer) : IAppSetting
{
    private readonly ICryptor _cryptor = cryptor;
    private readonly AppSettingSerializer _serializer = serializer;
    private readonly T _defaultValue = defaultValue;

    /// <summary>
    /// Null or the type default means unset for non-enum types; see HasValue.
    /// </summary>
    private T? _value;

    public T Value => GetValueOrDefault();

    public string Key { get; } = key;

    public string? Description { get; } = description;

    /// <summary>
    /// Decided by the cryptor's exact type: NullCryptor is plain and any other cryptor counts as
    /// encrypted.
    /// </summary>
    public bool IsEncrypted { get; } = cryptor.GetType() != typeof(NullCryptor);

    public Type ValueType { get; } = typeof(T);

    public Result Load(string text)
    {
        try
        {
            var decryptedText = _cryptor.Decrypt(text);
            var deserialized = _serializer.Deserialize<T>(decryptedText);
            _value = deserialized;
            return Result.Ok();
        }
        catch (Exception ex)
        {
            _value = default;
            // The returned result holds an error, so FluentResults reports it as failed. Clearing
            // _value first makes Value return the default.
            return Result.Ok().WithError(new Error("Value deserialization or decryption failed").CausedBy(ex));
        }
    }

    public void Set(T value)
    {
        _value = value;
    }

    public void Clear()
    {
        _value = default;
    }

    public Result<string> SaveAndSerialize()
    {
        try
        {
            // A null value is replaced by the default before serializing, so the file still
            // receives text.
            var valueToUse = _value ?? _defaultValue;
            var serialized = _serializer.Serialize(valueToUse);
            return _cryptor.Encrypt(serialized);
        }
        catch (Exception ex)
        {
            return Result.Fail(new Error("Value serialization or encryption failed").CausedBy(ex));
        }
    }

    private T GetValueOrDefault()
        => !HasValue() ? _defaultValue : _value;

    /// <summary>
    /// Enum settings always count as set, even at their zero member. For other types the type
    /// default counts as unset, e.g. 0 for int or null for string, while an empty string counts as
    /// set.
    /// </summary>
    [MemberNotNullWhen(true, nameof(_value))]

    public bool HasValue()
        => _value switch
        {
            null => false,
            _ when typeof(T).IsEnum => true,
            _ when EqualityComparer<T>.Default.Equals(_value, default) => false,
            _ => true,
        };

    public override string ToString()
    {
        if (!HasValue())
        {
            return Key + ": none";
        }

        // An empty string, which HasValue treats as set, is printed as none as well.
        if (Value is string s)
        {
            var str = string.IsNullOrEmpty(s) ? "none" : $"{Value}";
            return $"{Key}: {str}";
        }

        return $"{Key}: {Value}";
    }
}
