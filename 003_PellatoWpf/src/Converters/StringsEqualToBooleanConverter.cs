/*
 * Convert is true when the bound string equals the parameter string, compared case-sensitively,
 * and false for any other value or parameter.
 */
using System;
using System.Globalization;

namespace Pellato.Wpf.Converters;

public class StringsEqualToBooleanConverter : ConverterBase
{
    public override object? Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
        if (value is string access)
            if (parameter is string comparer)
                return access == comparer;

        return false;
    }

    public override object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
    {
        // Only true writes the parameter back; anything else returns DoNothing, so the source
        // keeps its value.
        return value is true ? parameter : System.Windows.Data.Binding.DoNothing;
    }
}
