/*
 * Both directions negate the value the same way, so it suits two-way bindings; a null value gives
 * false in both directions rather than true.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace Pellato.Wpf.Converters;

// Inverts boolean logic
public class InvertBooleanConverter : IValueConverter
{
    public object? Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
        return value != null && !(bool)value;
    }

    public object? ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
    {
        return value != null && !(bool)value;
    }
}
