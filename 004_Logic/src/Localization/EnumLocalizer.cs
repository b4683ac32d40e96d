/*
 * Turns an enum value into display text: its member name is the key into the enum's resource
 * table, and the culture argument is passed on to TextLocalizer.
 */
using System.Globalization;
using System.Resources;
using Logic.Features.Licensing;

namespace Logic.Localization;

public static class EnumLocalizer
{
    public static string Localize(this OnlineLicenseResponseCode onlineLicenseResponseCode, CultureInfo? culture = null) {
        return GetTranslation(OnlineLicenseResponseCodeLoc.ResourceManager, onlineLicenseResponseCode, culture);
    }

    private static string GetTranslation<T>(ResourceManager resourceManager, T key, CultureInfo? culture = null)
    where T : Enum {
        // The key is the member name rather than its numeric value, so renaming an enum member
        // changes the key used for its translation.
        return TextLocalizer.GetText(resourceManager, key.ToString(), culture);
    }
}
