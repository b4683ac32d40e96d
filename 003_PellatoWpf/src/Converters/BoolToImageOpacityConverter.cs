/*
 * Maps true to full opacity 1 and false to half opacity 0.5; any non-bool value, null included,
 * gets full opacity.
 */
using System;
using System.Globalization;

namespace Pellato.Wpf.Converters;

public class BoolToImageOpacityConverter : ConverterBase
{
    public override object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
        if (value is bool b)
        {
            return b ? 1d : .5d;
        }

        return 1d;
    }
}
