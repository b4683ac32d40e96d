/*
 * Kinds of browser link, with Blank as the default value (0).
 */
namespace Logic.Helpers
{
    public enum BrowserLinkType
    {
        Blank,
        Kapitola,
        Latka,
        Obal,
        Odpad,
        Invalid,
        Md,
        Erg,
        LatkaByLatkaId,
    }

}
