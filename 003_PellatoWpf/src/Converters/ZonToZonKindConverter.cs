/*
 * Labels a Zon by its Druh code: "Z" gives Gen.zon_rail and "S" gives Gen.zon_road. Any other
 * code, null or a non-Zon value yields an empty string, never the input.
 */
using System;
using System.Globalization;
using Data.Models;
using Logic.Localization;

namespace Pellato.Wpf.Converters;

public class ZonToZonKindConverter : ConverterBase
{
    public override object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
        if (value is Zon zon)
            switch (zon.Druh)
            {
                case "Z":
                    return Gen.zon_rail;
                case "S":
                    return Gen.zon_road;
                default:
                    break;
            }

        return string.Empty;
    }
}
