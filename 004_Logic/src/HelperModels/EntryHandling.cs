/*
 * Positions or conditions for handling an entry; None is the default value (0).
 */
namespace Logic.HelperModels
{
    public enum EntryHandling
    {
        None,
        FirstLine,
        Note,
        SecondLine,
        BetweenUnAndName,
        EmptyPackaging,
        UnType,
        Always,
    }
}
