using System;
using System.Globalization;
using System.Windows.Controls;
using ExhaustiveMatching;
using Logic.Helpers.CodeLoading;
using Logic.Localization;

namespace Pellato.Wpf.Converters;

public class CodeSectionKeyTranslateConverter : ConverterBase
{
    public override object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
        if (value is CodeSectionKey key)
        {
            // Every enum member needs an arm here. An undefined value throws through
            // ExhaustiveMatch.Failed, and None maps to an empty label.
            string result = key switch
            {
                CodeSectionKey.None => string.Empty,
                CodeSectionKey.Zenrenex => Gen.main_mainTab_zenrenex,
                CodeSectionKey.Chem => Gen.main_mainTab_chem,
                CodeSectionKey.Leak => Gen.main_mainTab_leak,
                CodeSectionKey.Imdg => Gen.main_mainTab_imdg,
                CodeSectionKey.Podm => Gen.main_zenrenexTab_podm,
                CodeSectionKey.Kus => Gen.main_zenrenexTab_kus,
                CodeSectionKey.Prepr => Gen.main_zenrenexTab_prepr,
                CodeSectionKey.Cist => Gen.main_zenrenexTab_cist,
                CodeSectionKey.ZvlUst => Gen.main_zenrenexTab_zvlUst,
                _ => throw ExhaustiveMatch.Failed(key)
            };

            // Labels are shown in upper case using the current culture.
            return result?.ToUpper();
        }

        return value;
    }
}
