/*
 * Joins the string values of a multi-binding with single spaces, dropping nulls and non-strings,
 * so ["A", 5, null, "B"] gives "A B". A null or empty array gives null.
 */
using System;
using System.Linq;

using System.Globalization;

namespace Pellato.Wpf.Converters
{
    public class StringJoinMultiConverter : OneWayMultiConverterBase
    {
        public override object? Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            if (values == null || values.Length == 0)
                return null;

            var strings = values.Where(a => a is string).Select(a => a as string);
            return string.Join<string>(' ', strings);
        }
    }
}
