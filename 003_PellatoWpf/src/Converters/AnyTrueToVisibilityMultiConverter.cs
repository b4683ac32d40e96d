/*
 * Turns several bound values into a Visibility; a null array or a target type that cannot hold a
 * Visibility gives Collapsed.
 */
using System;
using System.Globalization;
using System.Windows;

namespace Pellato.Wpf.Converters;

public class AnyTrueToVisibilityMultiConverter : OneWayMultiConverterBase
{
    //vraci visibility visible, pokud je alespon jedna hodnota v values true
    public override object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
    {
        if (values is null || !targetType.IsAssignableFrom(typeof(Visibility)))
        {
            return Visibility.Collapsed;
        }

        foreach (object value in values)
        {
            // Values that are not bools, such as null or unset bindings, are skipped, so [null,
            // true] still gives Visible.
            if (value is bool b && b)
            {
                return Visibility.Visible;
            }
        }

        return Visibility.Collapsed;
    }
}
