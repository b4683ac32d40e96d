/*
 * Converts setting values to and from text: strings pass through, enums and Version use their text
 * forms, and everything else goes through System.Text.Json with enums written as names.
 * Deserialize returns the type default for null input or for JSON that cannot be parsed, logging
 * only the latter.
 */
using System;
using System.Text.Json;
using System.Text.Json.Serialization;
using Microsoft.Extensions.Logging;

namespace Logic.Features.Settings;

public class AppSettingSerializer(ILogger<AppSettingSerializer> logger)
{
    private readonly ILogger<AppSettingSerializer> _logger = logger;

    /// <summary>
    /// E.g. the int 5435 becomes the JSON text 5435, and an enum becomes its member name.
    /// </summary>
    public string? Serialize<T>(T value)
    {
        if (value is string s)
        {
            return s;
        }
        else if (value is Enum e)
        {
            return e.ToString();
        }
        else if (value is Version v)
        {
            return v.ToString();
        }

        return JsonSerializer.Serialize<T>(value, _serializerOptions);
    }

    public T? Deserialize<T>(string? value)
    {
        if (value is null)
        {
            return default;
        }

        if (typeof(T) == typeof(string))
        {
            return (T)(object)value;
        }
        else if (typeof(T).IsEnum && Enum.TryParse(typeof(T), value, out object? result))
        {
            return (T)result;
        }
        else if (typeof(T) == typeof(Version) && Version.TryParse(value, out var version))
        {
            return (T)(object)version;
        }

        // Only JSON parsing is guarded; a failure here is logged with the target type and raw
        // text.
        try
        {
            return JsonSerializer.Deserialize<T>(value, _serializerOptions);
        }
        catch
        {
            _logger.LogError("Failed to parse {Type} from value {Value}", typeof(T), value);
            return default;
        }
    }

    private static JsonSerializerOptions CreateSerializerOptions()
    {
        var options = new JsonSerializerOptions
        {
            Converters = { new JsonStringEnumConverter() },
        };

        return options;
    }

    /// <summary>
    /// Built once and shared by every instance and call.
    /// </summary>
    private static readonly JsonSerializerOptions _serializerOptions = CreateSerializerOptions();
}
