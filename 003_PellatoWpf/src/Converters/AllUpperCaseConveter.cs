/*
 * Uppercases a bound value for display, taking strings directly and other non-null values by their
 * ToString text; null comes back as null.
 */
using System;
using System.Globalization;

namespace Pellato.Wpf.Converters;

public class AllUpperCaseConveter : ConverterBase
{
    public override object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
        if(value is string str)
        {
            return str.ToUpper();
        }

        if(value is not null)
        {
            return value.ToString().ToUpper();
        }

        return value;
    }
}
