// Stand-in for MaterialDesignExtensions.Controls.SaveFileControl: a folder box, a file name box, a filter list
// and Save/Cancel buttons; Save raises FileSelected with the combined path, Cancel raises Cancel.
using System.Collections.Generic;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using MaterialDesignExtensions.Model;

namespace MaterialDesignExtensions.Controls;

public class SaveFileControl : UserControl
{
    public static readonly DependencyProperty CurrentDirectoryProperty = DependencyProperty.Register(
        nameof(CurrentDirectory), typeof(string), typeof(SaveFileControl),
        new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

    public static readonly DependencyProperty FilenameProperty = DependencyProperty.Register(
        nameof(Filename), typeof(string), typeof(SaveFileControl),
        new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

    public static readonly DependencyProperty FiltersProperty = DependencyProperty.Register(
        nameof(Filters), typeof(IList<IFileFilter>), typeof(SaveFileControl), new FrameworkPropertyMetadata(null));

    public static readonly RoutedEvent CancelEvent = EventManager.RegisterRoutedEvent(
        nameof(Cancel), RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(SaveFileControl));

    public static readonly RoutedEvent FileSelectedEvent = EventManager.RegisterRoutedEvent(
        nameof(FileSelected), RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(SaveFileControl));

    public SaveFileControl()
    {
        var directoryBox = new TextBox();
        directoryBox.SetBinding(TextBox.TextProperty, new Binding(nameof(CurrentDirectory)) { Source = this, Mode = BindingMode.TwoWay });

        var nameBox = new TextBox();
        nameBox.SetBinding(TextBox.TextProperty, new Binding(nameof(Filename)) { Source = this, Mode = BindingMode.TwoWay, UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged });

        var filterBox = new ComboBox { DisplayMemberPath = nameof(IFileFilter.Label) };
        filterBox.SetBinding(ItemsControl.ItemsSourceProperty, new Binding(nameof(Filters)) { Source = this });

        var save = new Button { Content = "Save", IsDefault = true };
        save.Click += (_, _) => Save();
        var cancel = new Button { Content = "Cancel", IsCancel = true };
        cancel.Click += (_, _) => RaiseEvent(new RoutedEventArgs(CancelEvent, this));

        var buttons = new StackPanel { Orientation = Orientation.Horizontal, HorizontalAlignment = HorizontalAlignment.Right };
        buttons.Children.Add(save);
        buttons.Children.Add(cancel);

        var root = new StackPanel();
        root.Children.Add(directoryBox);
        root.Children.Add(nameBox);
        root.Children.Add(filterBox);
        root.Children.Add(buttons);
        Content = root;
    }

    public string? CurrentDirectory
    {
        get => (string?)GetValue(CurrentDirectoryProperty);
        set => SetValue(CurrentDirectoryProperty, value);
    }

    public string? Filename
    {
        get => (string?)GetValue(FilenameProperty);
        set => SetValue(FilenameProperty, value);
    }

    public IList<IFileFilter>? Filters
    {
        get => (IList<IFileFilter>?)GetValue(FiltersProperty);
        set => SetValue(FiltersProperty, value);
    }

    public event RoutedEventHandler Cancel
    {
        add => AddHandler(CancelEvent, value);
        remove => RemoveHandler(CancelEvent, value);
    }

    public event RoutedEventHandler FileSelected
    {
        add => AddHandler(FileSelectedEvent, value);
        remove => RemoveHandler(FileSelectedEvent, value);
    }

    private void Save()
    {
        if (string.IsNullOrWhiteSpace(Filename))
            return;

        var path = Path.Combine(CurrentDirectory ?? string.Empty, Filename);
        RaiseEvent(new FileSelectedEventArgs(FileSelectedEvent, this, new FileInfo(Path.GetFullPath(path))));
    }
}
