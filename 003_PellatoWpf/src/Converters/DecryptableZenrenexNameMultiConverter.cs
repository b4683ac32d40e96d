/*
 * Multi-binding converter that yields the full name of a DecryptableZenrenex, resolved through
 * GetFullNameByLang with the bound cryptor and language.
 */
using System;
using System.Globalization;
using Logic.Extensions;
using Logic.Helpers;
using Logic.HelperModels;
using Logic.Services.Abstractions;

namespace Pellato.Wpf.Converters;

public class DecryptableZenrenexNameMultiConverter : OneWayMultiConverterBase
{
    public override object? Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
    {
        // Expects exactly three values, in the order zenrenex, cryptor, language; anything else gives
        // null.
        if (values.Length == 3)
            if (values[0] is DecryptableZenrenex zenrenex)
                if (values[1] is ICryptor cryptor)
                    if (values[2] is LanguageCode lang)
                        return zenrenex.GetFullNameByLang(cryptor, lang);

        // Returning null sets the target to null until all three bindings supply values of the
        // expected types.
        return null;
    }
}
