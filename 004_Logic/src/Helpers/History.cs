/*
 * Keeps a back/forward navigation list of items with a cursor and exposes bindable
 * CanGoBack/CanGoForward flags for the UI. Add appends and moves the cursor to the newest entry,
 * while Previous/Next and the two commands step the cursor one place. Every cursor change is
 * followed by UpdateCanGo so the flags stay in step. The commands also pass the reached item to
 * the optional loader.
 */
using System.Windows.Input;
using CommunityToolkit.Mvvm.ComponentModel;
using DarkHelpers.Commands;

namespace Logic.Helpers;

public partial class History<T> : ObservableObject
{
    private readonly List<T> _items;
    /// <summary>
    /// Stays -1 until the first Add and again after Clear; otherwise it is an index into _items.
    /// </summary>
    private int _currentPosition = -1;

    [ObservableProperty] private bool _canGoBack;
    [ObservableProperty] private bool _canGoForward;

    private readonly Action<T>? _itemLoader;

    public ICommand BackCommand => new DarkCommand(() =>
    {
        MoveAndLoad(true);
    });

    public ICommand ForwardCommand => new DarkCommand(() =>
    {
        MoveAndLoad(false);
    });

    public History(Action<T>? itemLoader)
    {
        _items = new List<T>();
        _itemLoader = itemLoader;
    }

    public void Add(T item)
    {
        _items.Add(item);
        // Entries ahead of the cursor are kept, not dropped: after going back, adding still
        // appends at the end and jumps there.
        _currentPosition = _items.Count - 1;
        UpdateCanGo();
    }

    public T? Previous()
    {
        return MoveAndGetNext(true);
    }

    public T? Next()
    {
        return MoveAndGetNext(false);
    }

    private T? MoveAndGetNext(bool backwards)
    {
        if (_currentPosition == -1 || _items.Count == 0)
        {
            return default;
        }

        var movesTo = backwards ? _currentPosition - 1 : _currentPosition + 1;
        // An index past either end yields default, so the cursor stays put and default is
        // returned; a stored null item also blocks the move.
        if (_items.ElementAtOrDefault(movesTo) != null)
        {
            _currentPosition = movesTo;
            UpdateCanGo();
            return _items[movesTo];
        }

        return default;
    }

    public void Clear()
    {
        _items.Clear();
        _currentPosition = -1;
        UpdateCanGo();
    }

    private void UpdateCanGo()
    {
        CanGoBack = _items.Count > 1 && _currentPosition > 0;
        // Example: three items with the cursor at 1 gives both flags true; at 2 only CanGoBack.
        CanGoForward = _items.Count > 1 && _currentPosition < _items.Count - 1;
    }

    private void MoveAndLoad(bool backwards)
    {
        var item = MoveAndGetNext(backwards);

        // Reached when the move ran off either end, i.e. the command ran while its CanGo flag was
        // false.
        if (item == null)
        {
            throw new NullReferenceException("Item is null. Make sure to prevent this by using the CanGoBack and CanGoForward properties to enable/disable your controls");
        }

        _itemLoader?.Invoke(item);
    }
}
