/*
 * Gives true only when every bound value is a boolean true; an empty array gives true and a null
 * array gives null.
 */
using System;
using System.Globalization;
using System.Linq;

namespace Pellato.Wpf.Converters;

public class BoolSumConverter : OneWayMultiConverterBase
{
    public override object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
    {
        return values?.All(a => a is bool b && b);
    }
}
