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
            // ExhaustiveMatch.Failed, and Essentials maps to an empty label.
            string result = key switch
            {
                CodeSectionKey.Essentials => string.Empty,
                CodeSectionKey.Main_Zenrenex => Gen.main_mainTab_zenrenex,
                CodeSectionKey.Main_Chem => Gen.main_mainTab_chem,
                CodeSectionKey.Main_Distances => Gen.main_mainTab_leak,
                CodeSectionKey.Main_Imdg => Gen.main_mainTab_imdg,
                CodeSectionKey.Secondary_Podm => Gen.main_zenrenexTab_podm,
                CodeSectionKey.Secondary_Kus => Gen.main_zenrenexTab_kus,
                CodeSectionKey.Secondary_Prepr => Gen.main_zenrenexTab_prepr,
                CodeSectionKey.Secondary_Cist => Gen.main_zenrenexTab_cist,
                CodeSectionKey.Secondary_ZvlUstan => Gen.main_zenrenexTab_zvlUst,
                _ => throw ExhaustiveMatch.Failed(key)
            };

            // Labels are shown in upper case using the current culture.
            return result?.ToUpper();
        }

        return value;
    }
}
