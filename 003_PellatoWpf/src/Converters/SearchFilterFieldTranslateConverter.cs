/*
 * Maps each SearchField member to its localized label from Gen; non-SearchField values pass
 * through unchanged.
 */
using System;
using ExhaustiveMatching;
using Logic.Helpers.Search;
using Logic.Localization;
using System.Globalization;

namespace Pellato.Wpf.Converters;

public class SearchFilterFieldTranslateConverter : ConverterBase
{
    public override object? Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
        // The switch covers seven members. A value outside them, such as an integer cast to
        // SearchField that names no member, throws the exception built by ExhaustiveMatch.Failed
        // instead of returning a label.
        if (value is SearchField field)
            return field switch
            {
                SearchField.Name => Gen.search_citeria_nameAndSynonyms,
                SearchField.UnNumber => Gen.search_citeria_un,
                SearchField.Class => Gen.search_citeria_class,
                SearchField.ClassCode => Gen.search_citeria_classCode,
                SearchField.SpecialLaw => Gen.search_citeria_specialLaw,
                SearchField.SafetySigns => Gen.search_citeria_safetySigns,
                SearchField.CaseGroup => Gen.search_citeria_caseGroup,
                _ => throw ExhaustiveMatch.Failed(field)
            };

        return value;
    }
}
