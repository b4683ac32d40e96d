/*
 * Visible only for a string with a non-whitespace character; whitespace-only, empty, null and
 * non-string values all collapse the element.
 */
using System;
using System.Globalization;
using System.Windows;

namespace Pellato.Wpf.Converters;

public class IsNotNullOrWhiteSpaceToVisibilityConverter : ConverterBase
{
    public override object? Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
        if (value is string str)
            return string.IsNullOrWhiteSpace(str) ? Visibility.Collapsed : Visibility.Visible;

        return Visibility.Collapsed;
    }
}
