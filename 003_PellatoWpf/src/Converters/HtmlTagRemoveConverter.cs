/*
 * Strips everything from each < to the next >, so "<b>Hi</b>" becomes "Hi". A < with no closing >
 * stays, and non-strings pass through.
 */
using System;
using System.Globalization;
using System.Text.RegularExpressions;

namespace Pellato.Wpf.Converters;

public class HtmlTagRemoveConverter : ConverterBase
{
    public override object? Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
        if (value is string content)
            return Regex.Replace(content, @"<[^>]*>", "");

        return value;
    }
}
