/*
 * Gives true for a non-empty ICollection and false for an empty one; other values, null included,
 * are returned unchanged.
 */
using System;
using System.Collections;
using System.Globalization;

namespace Pellato.Wpf.Converters;

public class ICollectionNotEmptyToBoolConverter : ConverterBase
{
    public override object? Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
        return value is ICollection collection ? collection.Count > 0 : value;
    }
}
