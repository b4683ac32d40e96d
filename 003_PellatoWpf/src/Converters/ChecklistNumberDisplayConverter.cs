/*
 * Formats an int bound value through ChecklistNumberDisplay.Convert; any other value, including
 * null or a boxed long, passes through unchanged.
 */
using System;
using System.Globalization;
using Logic.SharedConverters;

namespace Pellato.Wpf.Converters;

public class ChecklistNumberDisplayConverter : ConverterBase
{
    public override object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
        if (value is int i)
        {
            return ChecklistNumberDisplay.Convert(i);
        }

        return value;
    }
}
