using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;

namespace Logic.HelperModels.Settings;

/// <summary>
/// A setting the user edits in place: LoadValue sets the stored value, the view binds Value, and
/// SaveCommand runs only while canSave(stored, edited) allows it. After saving, the edited value
/// becomes the stored one. A null can be loaded; whether it can be saved is up to canSave.
/// </summary>
public class AsyncEditableSetting<T> : ObservableObject
{
    private readonly Func<T?, T?, bool> _canSave;
    private readonly Func<T, Task> _save;
    private T? _loadedValue;
    private T? _value;

    public AsyncEditableSetting(Func<T?, T?, bool> canSave, Func<T, Task> save)
    {
        _canSave = canSave;
        _save = save;
        SaveCommand = new AsyncRelayCommand(SaveAsync, () => IsChanged);
    }

    public T? Value
    {
        get => _value;
        set
        {
            if (SetProperty(ref _value, value))
            {
                OnChangedStateChanged();
            }
        }
    }

    /// <summary>
    /// Whether the edited value may be saved, as decided by canSave(stored, edited).
    /// </summary>
    public bool IsChanged => _canSave(_loadedValue, _value);

    public IAsyncRelayCommand SaveCommand { get; }

    public void LoadValue(T? value)
    {
        _loadedValue = value;
        _value = value;
        OnPropertyChanged(nameof(Value));
        OnChangedStateChanged();
    }

    private async Task SaveAsync()
    {
        if (!IsChanged)
        {
            return;
        }

        var value = _value;
        await _save(value!);
        _loadedValue = value;
        OnChangedStateChanged();
    }

    private void OnChangedStateChanged()
    {
        OnPropertyChanged(nameof(IsChanged));
        SaveCommand.NotifyCanExecuteChanged();
    }
}
