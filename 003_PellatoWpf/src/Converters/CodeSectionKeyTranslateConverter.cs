/*
 * Turns a CodeSectionKey into the display value given by CodeSectionKeyTranslator.Convert;
 * anything else, null included, is returned unchanged so the binding shows it as is.
 */
using System;
using System.Globalization;
using System.Windows.Controls;
using Logic.Helpers.CodeLoading;
using Logic.SharedConverters;

namespace Pellato.Wpf.Converters;

public class CodeSectionKeyTranslateConverter : ConverterBase
{
    public override object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
        if (value is CodeSectionKey key)
        {
            return CodeSectionKeyTranslator.Convert(key);
        }

        return value;
    }
}
