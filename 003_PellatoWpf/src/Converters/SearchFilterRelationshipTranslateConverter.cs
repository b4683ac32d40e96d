/*
 * Maps And and Or to their localized labels from Gen, and other types pass through. Any other
 * SearchFilterRelationship value, for instance an undefined integer cast to the enum, throws via
 * ExhaustiveMatch.Failed.
 */
using System;
using ExhaustiveMatching;
using Logic.Helpers.Search;
using Logic.Localization;
using System.Globalization;

namespace Pellato.Wpf.Converters;

public class SearchFilterRelationshipTranslateConverter : ConverterBase
{
    public override object? Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
        if (value is SearchFilterRelationship relationship)
            return relationship switch
            {
                SearchFilterRelationship.And => Gen.search_filterRelation_and,
                SearchFilterRelationship.Or => Gen.search_filterRelation_or,
                _ => throw ExhaustiveMatch.Failed(relationship)
            };

        return value;
    }
}
