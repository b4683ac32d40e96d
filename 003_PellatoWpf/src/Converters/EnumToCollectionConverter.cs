/*
 * Returns every defined value of the bound enum's type, for example as a list source; non-enum
 * values pass through unchanged.
 */
using System;
using System.Globalization;

namespace Pellato.Wpf.Converters;

public class EnumToCollectionConverter : ConverterBase
{
    public override object? Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
        if (value is Enum enumValue)
            return Enum.GetValues(enumValue.GetType());

        return value;
    }
}
