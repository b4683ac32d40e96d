/*
 * Key-value settings kept as rows in the database Settings table, using the same serializer as the
 * XML settings but no encryption. Each call opens and disposes its own context, so every read and
 * write is immediate and independent; the data version is its only named entry.
 */
using System;
using System.Linq;
using Data;
using Data.Models;
using Microsoft.EntityFrameworkCore;

namespace Logic.Features.Settings;

public class DatabaseSettings(AppSettingSerializer appSettingSerializer) : IDatabaseSettings
{
    private readonly AppSettingSerializer _appSettingSerializer = appSettingSerializer;

    private const string _dataVersionKey = "data-version";

    /// <summary>
    /// The version is stored as text such as 1.2.3 through Version.ToString and read back with
    /// Version.TryParse.
    /// </summary>
    public System.Version? GetDataVersion() => Get<System.Version>(_dataVersionKey);

    /// <summary>
    /// Null is serialized by JSON as the text null, and reading that row back yields null again.
    /// </summary>
    public void SetDataVersion(System.Version? version) => Set(_dataVersionKey, version);

    private T? Get<T>(string key)
    {
        using var context = DbHelper.GetContext();
        var item = context.Settings.FirstOrDefault(x => x.Key == key);

        // A missing row gives the type default, which is null for Version.
        if (item is null)
        {
            return default;
        }

        return _appSettingSerializer.Deserialize<T>(item.Value);
    }

    /// <summary>
    /// Upsert: inserts a row for a new key and otherwise overwrites the first matching row's value,
    /// then saves immediately.
    /// </summary>
    public void Set<T>(string key, T value)
    {
        using var context = DbHelper.GetContext();
        var item = context.Settings.FirstOrDefault(x => x.Key == key);
        var valueString = _appSettingSerializer.Serialize(value);

        if (item is null)
        {
            context.Settings.Add(new Setting { Key = key, Value = valueString });
        }
        else
        {
            item.Value = valueString;
            context.Update(item);
        }

        context.SaveChanges();
    }
}
