/*
 * Identity value converter: both directions return the input unchanged, so subclasses override
 * only the direction they transform and pass the rest through.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace Pellato.Wpf.Converters;

public abstract class ConverterBase : IValueConverter
{
    public virtual object? Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
        return value;
    }

    public virtual object? ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
    {
        return value;
    }
}
