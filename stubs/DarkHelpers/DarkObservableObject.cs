// Stand-in for DarkHelpers.DarkObservableObject (DarkHelpers package): only the members this project calls.
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace DarkHelpers;

public abstract class DarkObservableObject : INotifyPropertyChanged
{
    public event PropertyChangedEventHandler? PropertyChanged;

    /// <summary>
    /// Stores the value and raises PropertyChanged when it differs from the stored one.
    /// </summary>
    protected bool SetProperty<T>(ref T field, T value, [CallerMemberName] string? propertyName = null)
    {
        if (EqualityComparer<T>.Default.Equals(field, value))
            return false;

        field = value;
        PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        return true;
    }
}
