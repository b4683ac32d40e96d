/*
 * Replaces a null bound value with the localized text Gen.checklist_pocetNotFound; every other
 * value, including zero or an empty string, is shown as is.
 */
using System;
using System.Globalization;
using Logic.Localization;

namespace Pellato.Wpf.Converters;

public class ChlItemsNullPocetConverter : ConverterBase
{
    public override object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
        if (value is null)
        {
            return Gen.checklist_pocetNotFound;
        }

        return value;
    }
}
