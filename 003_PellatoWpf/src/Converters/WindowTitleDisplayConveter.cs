/*
 * Appends " (demo)" to the title when StaticConfig is initialized and reports the Demo version.
 * Before initialization, for other versions and for non-strings, the value is returned unchanged.
 */
using System;
using System.Globalization;
using Logic.Config;

namespace Pellato.Wpf.Converters;

public class WindowTitleDisplayConveter : ConverterBase
{
    public override object? Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
        if (value is string txt)
            if (StaticConfig.IsInitalized)
                if (StaticConfig.Version == PellaToVersion.Demo)
                    return $"{txt} (demo)";
                else
                    return txt;

        return value;
    }
}
