/*
 * Gives the localized Gen label for each of the three SearchMode members, Un, Name and
 * NameAndSynonyms. Other types pass through, and an undefined SearchMode value throws via
 * ExhaustiveMatch.Failed.
 */
using System;
using ExhaustiveMatching;
using Logic.Helpers.Search;
using Logic.Localization;
using System.Globalization;

namespace Pellato.Wpf.Converters;

public class SearchModeTranslateConverter : ConverterBase
{
    public override object? Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
        if (value is SearchMode mode)
            return mode switch
            {
                SearchMode.Un => Gen.search_modeUn,
                SearchMode.Name => Gen.search_modeName,
                SearchMode.NameAndSynonyms => Gen.search_modeNameAndSynonyms,
                _ => throw ExhaustiveMatch.Failed(mode)
            };

        return value;
    }
}
