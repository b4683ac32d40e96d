/*
 * Shows an element for true and collapses it for false; null or any non-bool value also collapses
 * it, so it keeps no layout space.
 */
using System;
using System.Globalization;
using System.Windows;

namespace Pellato.Wpf.Converters;

public class BoolToVisibilityConverter : ConverterBase
{
    public override object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
        if (value is bool b)
        {
            return b ? Visibility.Visible : Visibility.Collapsed;
        }

        return Visibility.Collapsed;
    }
}
