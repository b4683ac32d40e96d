/*
 * True for any non-null value, including zero, empty strings and empty collections.
 */
using System;
using System.Globalization;

namespace Pellato.Wpf.Converters;

public class ObjectNotNullToBoolConverter : ConverterBase
{
    public override object? Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
        return value != null;
    }
}
