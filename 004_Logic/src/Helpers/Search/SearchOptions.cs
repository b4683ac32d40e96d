/*
 * Holds the advanced filter rows together with the relationship MatterSearcher uses to combine
 * their matches, and the list of relationship choices. Both lists are filled once in the
 * constructor, while Relationship raises change notifications when set.
 */
using System.Collections.Generic;
using CommunityToolkit.Mvvm.ComponentModel;

namespace Logic.Helpers.Search
{
    public partial class SearchOptions : ObservableObject
    {
        [ObservableProperty] private SearchFilterRelationship _relationship;
        
        public List<SearchFilter> Filters { get; } = new();
        public List<SearchFilterRelationship> FilterRelationships { get; } = new();

        public SearchOptions(
            IEnumerable<SearchFilter> filters, 
            IEnumerable<SearchFilterRelationship> relationships, 
            SearchFilterRelationship defaultRelationship
        )
        {
            Filters.AddRange(filters);
            FilterRelationships.AddRange(relationships);
            Relationship = defaultRelationship;
        }
    }
}
