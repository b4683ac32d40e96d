// Stand-in for MaterialDesignExtensions.Controls.SelectedItemChangedEventArgs: carries the item an Autocomplete selected.
using System.Windows;

namespace MaterialDesignExtensions.Controls;

public delegate void SelectedItemChangedEventHandler(object sender, SelectedItemChangedEventArgs args);

public class SelectedItemChangedEventArgs : RoutedEventArgs
{
    public SelectedItemChangedEventArgs(RoutedEvent routedEvent, object source, object? selectedItem)
        : base(routedEvent, source)
    {
        SelectedItem = selectedItem;
    }

    public object? SelectedItem { get; }

    protected override void InvokeEventHandler(System.Delegate genericHandler, object genericTarget)
        => ((SelectedItemChangedEventHandler)genericHandler)(genericTarget, this);
}
