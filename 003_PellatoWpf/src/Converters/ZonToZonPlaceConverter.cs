/*
 * Builds a place label for a Zon: Druh "Z" reads RMisto and Druh "S" reads AMisto, each mapped to
 * a localized Gen text. Unknown kinds or codes, and non-Zon values, give an empty string.
 */
using System;
using System.Globalization;
using Data.Models;
using Logic.Localization;

namespace Pellato.Wpf.Converters;

public class ZonToZonPlaceConverter : ConverterBase
{
    public override object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
        if (value is Zon zon)
        {
            if (zon.Druh == "Z")
            {
                switch (zon.RMisto)
                {
                    case "1":
                        return Gen.zon_railTrans1;
                    case "2":
                        return Gen.zon_railTrans2;
                    case "3":
                        return Gen.zon_railTrans3 + " - " + zon.RMistoT;
                    case "4":
                        // Code "4" adds the line and the kilometre: with RTrat "A" and RTratKm
                        // "12", the result is the zon_railTrans4 text followed by " - A, 12 km".
                        return $"{Gen.zon_railTrans4} - {zon.RTrat}, {zon.RTratKm} km";
                    default:
                        break;
                }
            }
            else if (zon.Druh == "S")
            {
                switch (zon.AMisto)
                {
                    case "1":
                        return Gen.zon_roadTrans1;
                    case "2":
                        return Gen.zon_roadTrans2;
                    case "3":
                        // The road branch has no code "4"; code "3" appends AMistoT just as the
                        // rail branch appends RMistoT.
                        return Gen.zon_roadTrans3 + " - " + zon.AMistoT;
                    default:
                        break;
                }
            }
        }

        return string.Empty;
    }
}
