/*
 * Basic search modes Un, Name and NameAndSynonyms; Un is the default.
 */
namespace Logic.Helpers.Search
{
    public enum SearchMode
    {
        Un,
        Name,
        NameAndSynonyms
    }

}
