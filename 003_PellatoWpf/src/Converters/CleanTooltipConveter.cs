/*
 * Passes string values through Html.ReplaceHtmlLineBreaks, with Environment.NewLine as the
 * replacement; non-string values pass through unchanged.
 */
using System;
using System.Globalization;
using Logic.Helpers;

namespace Pellato.Wpf.Converters;

public class CleanTooltipConveter : ConverterBase
{
    public override object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
        if (value is string str)
        {
            return Html.ReplaceHtmlLineBreaks(str, Environment.NewLine);
        }

        return value;
    }
}
