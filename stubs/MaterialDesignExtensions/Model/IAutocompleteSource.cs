// Stand-in for MaterialDesignExtensions.Model.IAutocompleteSource: the search an Autocomplete calls as the user types.
using System.Collections;

namespace MaterialDesignExtensions.Model;

public interface IAutocompleteSource
{
    IEnumerable Search(string searchTerm);
}
