/*
 * One advanced-search row: the field chosen from Fields and the text looked for in it. IsActive is
 * true for a non-empty text, and a change of FilterText raises a change notification for IsActive
 * too.
 */
using System.Collections.Generic;
using CommunityToolkit.Mvvm.ComponentModel;

namespace Logic.Helpers.Search
{
    public partial class SearchFilter : ObservableObject
    {
        [ObservableProperty] private SearchField _field;
        [ObservableProperty, NotifyPropertyChangedFor(nameof(IsActive))] private string? _filterText;
        public int Number { get; }
        public bool IsActive => string.IsNullOrEmpty(_filterText) == false;
        public List<SearchField> Fields { get; } = new(); 

        public SearchFilter(int number, IEnumerable<SearchField> fields, SearchField defaultField)
        {
            Number = number;
            Fields.AddRange(fields);
            Field = defaultField;
        }
    }
}
