/*
 * True becomes Collapsed and false becomes Visible; null or any non-bool value also gives Visible,
 * so the element stays shown when the source is missing.
 */
using System;
using System.Windows;
using System.Globalization;

namespace Pellato.Wpf.Converters;

public class InvertedBoolToVisibilityConverter : ConverterBase
{
    public override object? Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
        if (value is bool)
        {
            var visibility = (bool)value;
            return visibility ? Visibility.Collapsed : Visibility.Visible;
        }

        return Visibility.Visible;
    }
}
