/*
 * Searches a tree of items, finding each node's children through reflection on a property whose
 * name is given to the constructor. SearchItemsAsync walks depth-first, adding each item that the
 * base Searcher's filter delegate accepts to the SearchResults list. GetItemAsync returns the
 * first item that matches a predicate.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;

namespace Logic.Helpers;

public class HierarchySearcher<T> : Searcher<T>
{
    private readonly string _childrenPropertyName;

    public HierarchySearcher(Func<T, string, Task<bool>> determineContainsFilterAsync, string childrenPropertyName)
        : base(determineContainsFilterAsync)
    {
        _childrenPropertyName = childrenPropertyName;
    }

    protected override async Task SearchItemsAsync(IList<T> items, string filter, CancellationToken token)
    {
        // If T has no property with that name, only the top-level items are searched.
        var childrenProp = typeof(T).GetProperties().FirstOrDefault(a => a.Name == _childrenPropertyName);

        foreach (var item in items)
        {
            token.ThrowIfCancellationRequested();

            if (await DetermineContainsFilterAsync!(item, filter))
            {
                SearchResults.Add(item);
            }

            if (childrenProp != null)
            {
                // The children are descended only if the property holds a non-empty IList<T>; any
                // other value is skipped.
                if (childrenProp.GetValue(item) is not IList<T> children || children.Count <= 0)
                {
                    continue;
                }

                await SearchItemsAsync(children, filter, token);
            }
        }
    }

    /// <summary>
    /// Runs synchronously. It checks a whole level first, then each item's subtree in order. A deep
    /// match under an earlier item therefore wins over a shallower match under a later sibling.
    /// </summary>
    public T? GetItemAsync(IEnumerable<T> items, Func<T, bool> predicate)
    {
        var childrenProp = typeof(T).GetProperties().FirstOrDefault(a => a.Name == _childrenPropertyName);

        var item = items.FirstOrDefault(predicate);
        if (item != null)
        {
            return item;
        }

        if (childrenProp != null)
        {
            foreach (var i in items)
            {
                if (childrenProp.GetValue(i) is not IEnumerable<T> children || children.Count() <= 0)
                {
                    continue;
                }

                var subitem = GetItemAsync(children, predicate);
                if (subitem != null)
                {
                    return subitem;
                }
            }
        }

        return default;
    }
}
