/*
 * How filters combine: all of them must match (And) or any one of them (Or).
 */
namespace Logic.Helpers.Search
{
    public enum SearchFilterRelationship
    {
        And,
        Or,
    }

}
