/*
 * Gives true when any bound value is a boolean true; a null array gives null, not false.
 */
using System;
using System.Globalization;
using System.Linq;

namespace Pellato.Wpf.Converters;

public class BoolOrConverter : OneWayMultiConverterBase
{
    public override object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
    {
        return values?.Any(a => a is bool b && b);
    }
}
