// Stand-in for MaterialDesignExtensions.Converters.FileFiltersTypeConverter: parses "Label|*.a;*.b|Label2|*.c" into file filters.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using MaterialDesignExtensions.Model;

namespace MaterialDesignExtensions.Converters;

public class FileFiltersTypeConverter : TypeConverter
{
    public override bool CanConvertFrom(ITypeDescriptorContext? context, Type sourceType)
        => sourceType == typeof(string) || base.CanConvertFrom(context, sourceType);

    public override object? ConvertFrom(ITypeDescriptorContext? context, CultureInfo? culture, object value)
    {
        if (value is not string text)
            return base.ConvertFrom(context, culture, value);

        var result = new List<IFileFilter>();
        if (string.IsNullOrWhiteSpace(text))
            return result;

        var parts = text.Split('|');
        if (parts.Length % 2 != 0)
            throw new FormatException($"File filter string must hold label|pattern pairs: '{text}'");

        for (int i = 0; i < parts.Length; i += 2)
        {
            var patterns = parts[i + 1]
                .Split(';', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries)
                .ToList();
            result.Add(new FileFilter(parts[i].Trim(), patterns));
        }

        return result;
    }
}
