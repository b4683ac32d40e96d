/*
 * Visibility depends only on the converter parameter, a PellaToVersion array checked by
 * StaticConfig.IsFeatureSupported; the bound value is ignored, and any other parameter yields the
 * boolean false.
 */
using System;
using System.Globalization;
using System.Windows;

using Logic.Config;

namespace Pellato.Wpf.Converters;

public class IsFeatureSupportedToVisibilityConverter : ConverterBase
{
    public override object? Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
        if (parameter is PellaToVersion[] versions)
        {
            return StaticConfig.IsFeatureSupported(versions) ? Visibility.Visible : Visibility.Collapsed;
        }

        return false;
    }
}
