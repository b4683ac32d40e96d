/*
 * Returns true if a true appears among the bound values before any non-boolean one; a null array
 * or a target type that cannot take a bool gives false.
 */
using System;
using System.Globalization;

namespace Pellato.Wpf.Converters;

public class AnyTrueMultiConverter : OneWayMultiConverterBase
{
    public override object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
    {
        if (values is null || !targetType.IsAssignableFrom(typeof(bool)))
        {
            return false;
        }

        foreach (object value in values)
        {
            // A non-bool stops the scan, so [false, "x", true] gives false.
            if (value is not bool b)
            {
                return false;
            }

            if (b)
            {
                return true;
            }
        }

        return false;
    }
}
