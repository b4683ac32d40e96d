using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Data.Models;
using MaterialDesignExtensions.Model;

namespace Pellato.Wpf.Search;

/// <summary>
/// Autocomplete of waste codes (Odpady). The list is read through the getter at the first search
/// and kept.
/// </summary>
public class OdpadyAutocompleteSource : IAutocompleteSource
{
    private Func<List<Odpady>> _getter;
    private List<Odpady> _odpady;

    public void Init(Func<List<Odpady>> getter)
    {
        _getter = getter;
        _odpady = null;
    }

    /// <summary>
    /// Matches the start of the code or any part of the Czech or English name.
    /// </summary>
    public IEnumerable Search(string searchTerm)
    {
        _odpady ??= _getter?.Invoke() ?? new List<Odpady>();

        return _odpady.Where(o => (o.Kod?.StartsWith(searchTerm, StringComparison.OrdinalIgnoreCase) ?? false)
                                  || (o.NazevCz?.Contains(searchTerm, StringComparison.OrdinalIgnoreCase) ?? false)
                                  || (o.NazevEn?.Contains(searchTerm, StringComparison.OrdinalIgnoreCase) ?? false))
                      .ToList();
    }
}
