/*
 * Convert is true when the bound value Equals the parameter, so the parameter must be of the same
 * enum type, not a string.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace Pellato.Wpf.Converters;

public class EnumToBooleanConverter : IValueConverter
{
    public object? Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
        return value.Equals(parameter);
    }

    public object? ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
    {
        // Only true writes the parameter back; false returns DoNothing, so an unchecked button
        // leaves the source alone.
        return (bool)value ? parameter : System.Windows.Data.Binding.DoNothing;
    }
}
