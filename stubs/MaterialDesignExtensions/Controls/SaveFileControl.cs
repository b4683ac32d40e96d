// Stand-in for MaterialDesignExtensions.Controls.SaveFileControl: lists the files of CurrentDirectory that the
// chosen filter admits, takes a file name and raises FileSelected with the chosen file, or Cancel.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using MaterialDesignExtensions.Model;

namespace MaterialDesignExtensions.Controls;

public class SaveFileControl : UserControl
{
    public static readonly DependencyProperty CurrentDirectoryProperty = DependencyProperty.Register(
        nameof(CurrentDirectory), typeof(string), typeof(SaveFileControl),
        new FrameworkPropertyMetadata(Directory.GetCurrentDirectory(), (d, _) => ((SaveFileControl)d).ListFiles()));

    public static readonly DependencyProperty FiltersProperty = DependencyProperty.Register(
        nameof(Filters), typeof(List<IFileFilter>), typeof(SaveFileControl),
        new FrameworkPropertyMetadata(null, (d, _) => ((SaveFileControl)d).ShowFilters()));

    public static readonly DependencyProperty FilenameProperty = DependencyProperty.Register(
        nameof(Filename), typeof(string), typeof(SaveFileControl),
        new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault));

    public static readonly RoutedEvent FileSelectedEvent = EventManager.RegisterRoutedEvent(
        nameof(FileSelected), RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(SaveFileControl));

    public static readonly RoutedEvent CancelEvent = EventManager.RegisterRoutedEvent(
        nameof(Cancel), RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(SaveFileControl));

    private readonly TextBlock _directory = new();
    private readonly ListBox _files = new();
    private readonly ComboBox _filters = new();

    public SaveFileControl()
    {
        var name = new TextBox();
        name.SetBinding(TextBox.TextProperty, new Binding(nameof(Filename)) { Source = this, Mode = BindingMode.TwoWay, UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged });
        _files.SelectionChanged += (_, _) => { if (_files.SelectedItem is string file) Filename = file; };
        _filters.SelectionChanged += (_, _) => ListFiles();

        var save = new Button { Content = "OK", IsDefault = true };
        save.Click += (_, _) => Save();
        var cancel = new Button { Content = "Cancel", IsCancel = true };
        cancel.Click += (_, _) => RaiseEvent(new RoutedEventArgs(CancelEvent, this));

        var bottom = new DockPanel();
        DockPanel.SetDock(save, Dock.Right);
        DockPanel.SetDock(cancel, Dock.Right);
        DockPanel.SetDock(_filters, Dock.Right);
        bottom.Children.Add(cancel);
        bottom.Children.Add(save);
        bottom.Children.Add(_filters);
        bottom.Children.Add(name);

        var root = new DockPanel();
        DockPanel.SetDock(_directory, Dock.Top);
        DockPanel.SetDock(bottom, Dock.Bottom);
        root.Children.Add(_directory);
        root.Children.Add(bottom);
        root.Children.Add(_files);
        Content = root;
        ListFiles();
    }

    public string CurrentDirectory
    {
        get => (string)GetValue(CurrentDirectoryProperty);
        set => SetValue(CurrentDirectoryProperty, value);
    }

    public List<IFileFilter>? Filters
    {
        get => (List<IFileFilter>?)GetValue(FiltersProperty);
        set => SetValue(FiltersProperty, value);
    }

    public string? Filename
    {
        get => (string?)GetValue(FilenameProperty);
        set => SetValue(FilenameProperty, value);
    }

    public event RoutedEventHandler FileSelected
    {
        add => AddHandler(FileSelectedEvent, value);
        remove => RemoveHandler(FileSelectedEvent, value);
    }

    public event RoutedEventHandler Cancel
    {
        add => AddHandler(CancelEvent, value);
        remove => RemoveHandler(CancelEvent, value);
    }

    private void ShowFilters()
    {
        _filters.ItemsSource = Filters;
        _filters.SelectedIndex = Filters?.Count > 0 ? 0 : -1;
    }

    /// <summary>
    /// Only files are listed here, and the directory cannot be changed from inside the control,
    /// unlike the MaterialDesignExtensions SaveFileControl, which also lists folders to browse
    /// into; CurrentDirectory changes only when it is set from code.
    /// </summary>
    private void ListFiles()
    {
        _directory.Text = CurrentDirectory;
        var patterns = (_filters.SelectedItem as IFileFilter)?.Patterns ?? new List<string> { "*" };
        _files.ItemsSource = Directory.Exists(CurrentDirectory)
            ? patterns.SelectMany(a => Directory.GetFiles(CurrentDirectory, a)).Select(Path.GetFileName).Distinct().OrderBy(a => a).ToList()
            : null;
    }

    /// <summary>
    /// The chosen file is the name in the directory; a name without an extension gets the chosen filter's
    /// first one.
    /// </summary>
    private void Save()
    {
        if (string.IsNullOrWhiteSpace(Filename))
            return;

        var path = Path.Combine(CurrentDirectory, Filename);
        var pattern = (_filters.SelectedItem as IFileFilter)?.Patterns.FirstOrDefault();
        if (!Path.HasExtension(path) && pattern is not null && pattern.StartsWith("*.") && pattern.Length > 2)
            path += pattern[1..];
        RaiseEvent(new FileSelectedEventArgs(FileSelectedEvent, this, new FileInfo(path)));
    }
}

public class FileSelectedEventArgs : RoutedEventArgs
{
    public FileSelectedEventArgs(RoutedEvent routedEvent, object source, FileInfo fileInfo)
        : base(routedEvent, source)
    {
        FileInfo = fileInfo;
    }

    public FileInfo FileInfo { get; }
}
