// Stand-in for MaterialDesignExtensions.Converters.FileFiltersTypeConverter: turns a filter string in the
// file dialogs' form ("PDF|*.pdf|Word|*.docx;*.doc") into a list of IFileFilter.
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

        var parts = text.Split('|');
        if (parts.Length % 2 != 0)
            throw new ArgumentException("A filter string holds pairs of a label and its patterns.", nameof(value));

        var filters = new List<IFileFilter>();
        for (var i = 0; i < parts.Length; i += 2)
            filters.Add(new FileFilter(parts[i], parts[i + 1].Split(';', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries).ToList()));
        return filters;
    }
}
