/*
 * Maps a bool to itself and null or any non-bool to false, so a nullable source such as a
 * three-state IsChecked reads as a plain bool.
 */
using System;
using System.Globalization;
using System.Windows;

namespace Pellato.Wpf.Converters;

public class NullableBoolToBoolConverter : ConverterBase
{
    public override object? Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
        if (value is bool)
        {
            var visibility = (bool)value;

            return visibility ? true : false;
        }

        return false;
    }
}
