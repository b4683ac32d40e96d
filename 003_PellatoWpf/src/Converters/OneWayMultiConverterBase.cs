/*
 * Base for multi-value converters used in one direction only. Subclasses supply Convert, and
 * ConvertBack throws NotImplementedException naming the concrete type, so bindings must not write
 * back.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace Pellato.Wpf.Converters;

public abstract class OneWayMultiConverterBase : IMultiValueConverter
{
    public abstract object? Convert(object[] values, Type targetType, object parameter, CultureInfo culture);

    public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
    {
        throw new NotImplementedException($"{GetType().Name} is a one way multi converter only!");
    }
}
