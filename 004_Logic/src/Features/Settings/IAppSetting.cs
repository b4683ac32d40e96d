/*
 * One named setting that parses itself from text and serializes itself back, optionally flagged as
 * encrypted.
 */
using FluentResults;

namespace Logic.Features.Settings;

public interface IAppSetting
{
    string Key { get; } 
    string Description { get; }
    Type ValueType { get; }
    bool IsEncrypted { get; }

    Result Load(string text);
    Result<string> SaveAndSerialize();
}
