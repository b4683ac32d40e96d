// Stand-in for DarkHelpers.DarkObservableCollection<T> (DarkHelpers package): only the members this project calls.
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using DarkHelpers.Collections;

namespace DarkHelpers;

/// <summary>
/// An <see cref="ObservableCollection{T}"/> with range operations. Every change, with its events,
/// runs through the synchronizer registered in <see cref="DarkObservableCollectionSettings"/>.
/// </summary>
public class DarkObservableCollection<T> : ObservableCollection<T>
{
    private static readonly PropertyChangedEventArgs CountChangedArgs = new("Count");
    private static readonly PropertyChangedEventArgs IndexerChangedArgs = new("Item[]");
    private static readonly NotifyCollectionChangedEventArgs ResetArgs = new(NotifyCollectionChangedAction.Reset);

    public DarkObservableCollection()
    {
    }

    /// <summary>
    /// Appends the items. Reset raises one Reset event; Add raises one Add event per item, since
    /// WPF views do not accept Add events that carry several items.
    /// </summary>
    public void AddRange(IEnumerable<T> collection, NotifyCollectionChangedAction notificationMode = NotifyCollectionChangedAction.Reset)
    {
        ArgumentNullException.ThrowIfNull(collection);
        if (notificationMode != NotifyCollectionChangedAction.Reset && notificationMode != NotifyCollectionChangedAction.Add)
            throw new ArgumentException("Only Reset and Add are supported.", nameof(notificationMode));

        // Enumerated on the calling thread, so a lazy query does not run inside the synchronizer.
        var items = collection.ToList();
        if (items.Count == 0)
            return;

        Synchronize(() =>
        {
            if (notificationMode == NotifyCollectionChangedAction.Add)
            {
                foreach (var item in items)
                    base.InsertItem(Count, item);
                return;
            }

            CheckReentrancy();
            foreach (var item in items)
                Items.Add(item);
            RaiseReset();
        });
    }

    /// <summary>
    /// Clears the collection and fills it with the items, raising one Reset event.
    /// </summary>
    public void ReplaceRange(IEnumerable<T> collection)
    {
        ArgumentNullException.ThrowIfNull(collection);
        var items = collection.ToList();

        Synchronize(() =>
        {
            CheckReentrancy();
            Items.Clear();
            foreach (var item in items)
                Items.Add(item);
            RaiseReset();
        });
    }

    protected override void InsertItem(int index, T item) => Synchronize(() => base.InsertItem(index, item));

    protected override void RemoveItem(int index) => Synchronize(() => base.RemoveItem(index));

    protected override void SetItem(int index, T item) => Synchronize(() => base.SetItem(index, item));

    protected override void MoveItem(int oldIndex, int newIndex) => Synchronize(() => base.MoveItem(oldIndex, newIndex));

    protected override void ClearItems() => Synchronize(() => base.ClearItems());

    private void RaiseReset()
    {
        OnPropertyChanged(CountChangedArgs);
        OnPropertyChanged(IndexerChangedArgs);
        OnCollectionChanged(ResetArgs);
    }

    private static void Synchronize(Action action)
    {
        var synchronizer = DarkObservableCollectionSettings.Synchronizer;
        if (synchronizer is null)
            action();
        else
            synchronizer.Invoke(action);
    }
}
