/*
 * Maps a code section key to its localized tab title in upper case, with the essentials section
 * mapped to an empty title.
 */
using CommunityToolkit.Mvvm.Messaging;
using ExhaustiveMatching;
using Logic.Helpers.CodeLoading;
using Logic.Localization;

namespace Logic.SharedConverters;



public static class CodeSectionKeyTranslator
{
    public static string? Convert(CodeSectionKey section)
    {
        // Any key not listed here throws through ExhaustiveMatch.Failed, so each new enum value
        // must get its own arm.
        var sectionTitle =section switch
        {
            CodeSectionKey.Essentials => "",
            CodeSectionKey.Main_Zenrenex => Gen.main_mainTab_zenrenex,
            CodeSectionKey.Main_Chem => Gen.main_mainTab_chem,
            CodeSectionKey.Main_Distances => Gen.main_mainTab_leak,
            CodeSectionKey.Main_Imdg => Gen.main_mainTab_imdg,
            CodeSectionKey.Secondary_Podm => Gen.main_zenrenexTab_podm,
            CodeSectionKey.Secondary_Kus => Gen.main_zenrenexTab_kus,
            CodeSectionKey.Secondary_Prepr => Gen.main_zenrenexTab_prepr,
            CodeSectionKey.Secondary_Cist => Gen.main_zenrenexTab_cist,
            CodeSectionKey.Secondary_ZvlUstan => Gen.main_zenrenexTab_zvlUst,
            _ => throw ExhaustiveMatch.Failed(section)
        };

        // The null-conditional call turns a missing resource string into null instead of throwing;
        // ToUpper uses the current culture.
        return sectionTitle?.ToUpper();
    }
}
