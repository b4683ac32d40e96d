/*
 * Matter fields that a search filter can target; Name is the default.
 */
namespace Logic.Helpers.Search
{
    public enum SearchField
    {
        Name,
        UnNumber,
        Class,
        ClassCode,
        SpecialLaw,
        SafetySigns,
        CaseGroup
    }

}
