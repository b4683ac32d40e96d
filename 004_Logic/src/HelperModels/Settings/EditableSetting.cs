using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;

namespace Logic.HelperModels.Settings;

/// <summary>
/// A setting the user edits in place: LoadValue sets the stored value, the view binds Value, and
/// SaveCommand runs only while canSave(stored, edited) allows it. After saving, the edited value
/// becomes the stored one.
/// </summary>
public class EditableSetting<T> : ObservableObject
{
    private readonly Func<T?, T?, bool> _canSave;
    private readonly Action<T> _save;
    private T? _loadedValue;
    private T? _value;

    public EditableSetting(Func<T?, T?, bool> canSave, Action<T> save)
    {
        _canSave = canSave;
        _save = save;
        SaveCommand = new RelayCommand(Save, () => IsChanged);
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

    public IRelayCommand SaveCommand { get; }

    public void LoadValue(T? value)
    {
        _loadedValue = value;
        _value = value;
        OnPropertyChanged(nameof(Value));
        OnChangedStateChanged();
    }

    private void Save()
    {
        if (!IsChanged)
        {
            return;
        }

        _save(_value!);
        _loadedValue = _value;
        OnChangedStateChanged();
    }

    private void OnChangedStateChanged()
    {
        OnPropertyChanged(nameof(IsChanged));
        SaveCommand.NotifyCanExecuteChanged();
    }
}
