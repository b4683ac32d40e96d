/*
 * Builds the autocomplete text from three bound values, in the order zenrenex, cryptor, language:
 * its Un, its P4 and its full name for that language, separated by single spaces.
 */
using System;
using System.Globalization;
using Logic.Extensions;
using Logic.Helpers;
using Logic.HelperModels;
using Logic.Services.Abstractions;

namespace Pellato.Wpf.Converters;

public class DecryptableZenrenexAutocompleteConverter : OneWayMultiConverterBase
{
    public override object? Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
    {
        if (values.Length == 3)
            if (values[0] is DecryptableZenrenex zenrenex)
                if (values[1] is ICryptor cryptor)
                    if (values[2] is LanguageCode lang)
                        return $"{zenrenex.Un} {zenrenex.P4} {zenrenex.GetFullNameByLang(cryptor, lang)}";

        // Any other count or type of values yields null.
        return null;
    }
}
