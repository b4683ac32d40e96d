// Stand-in for the DarkHtmlViewer package's HtmlViewer: not a browser. It shows the HTML's text in a WPF
// FlowDocument (paragraphs, bold/italic, <a href> as Hyperlinks) and hands a clicked link's href to
// LinkClickedCommand. Only the members this project calls.
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;
using Microsoft.Extensions.Logging;
using Microsoft.Extensions.Logging.Abstractions;

namespace DarkHtmlViewer;

public class HtmlViewer : UserControl
{
    private static Func<ILoggerFactory>? _loggerFactoryGetter;
    private static System.Drawing.Color _defaultBackgroundColor = System.Drawing.Color.White;

    public static readonly DependencyProperty HtmlContentProperty = DependencyProperty.Register(
        nameof(HtmlContent), typeof(string), typeof(HtmlViewer), new FrameworkPropertyMetadata(null, OnHtmlContentChanged));

    public static readonly DependencyProperty LinkClickedCommandProperty = DependencyProperty.Register(
        nameof(LinkClickedCommand), typeof(ICommand), typeof(HtmlViewer), new FrameworkPropertyMetadata(null));

    private readonly FlowDocumentScrollViewer _viewer;
    private Dictionary<string, Paragraph> _anchors = new();
    private string? _searchOnNextLoad;
    private string? _scrollOnNextLoad;
    private double? _offsetOnNextLoad;

    public HtmlViewer()
    {
        _viewer = new FlowDocumentScrollViewer
        {
            MinZoom = 10,
            MaxZoom = 500,
            IsToolBarVisible = false,
        };
        Content = _viewer;
        PrintCommand = new ViewerCommand(_ => Print());
        SearchOnNextLoadCommand = new ViewerCommand(p => _searchOnNextLoad = p as string);
        ApplyColors();
    }

    public static void ConfigureLogger(Func<ILoggerFactory> loggerFactoryGetter)
        => _loggerFactoryGetter = loggerFactoryGetter;

    public static void ConfigureDefaultBackgroundColor(System.Drawing.Color color)
        => _defaultBackgroundColor = color;

    public string? HtmlContent
    {
        get => (string?)GetValue(HtmlContentProperty);
        set => SetValue(HtmlContentProperty, value);
    }

    public ICommand? LinkClickedCommand
    {
        get => (ICommand?)GetValue(LinkClickedCommandProperty);
        set => SetValue(LinkClickedCommandProperty, value);
    }

    public ICommand PrintCommand { get; }

    /// <summary>Parameter: the text to find and show once the next content has loaded.</summary>
    public ICommand SearchOnNextLoadCommand { get; }

    /// <summary>Scrolls to the element whose id (or anchor name) is <paramref name="elementId"/>.</summary>
    public Task ScrollAsync(string elementId)
    {
        if (elementId != null && _anchors.TryGetValue(elementId, out var paragraph))
            paragraph.BringIntoView();
        return Task.CompletedTask;
    }

    public void ScrollOnNextLoad(string elementId) => _scrollOnNextLoad = elementId;

    public Task SaveScrollPositionForNextLoadAsync()
    {
        _offsetOnNextLoad = FindScrollViewer(_viewer)?.VerticalOffset;
        return Task.CompletedTask;
    }

    /// <summary>1.0 is 100 %.</summary>
    public void Zoom(double scale) => _viewer.Zoom = Math.Clamp(scale * 100, _viewer.MinZoom, _viewer.MaxZoom);

    public void Cleanup()
    {
        _viewer.Document = null;
        _anchors = new();
        _searchOnNextLoad = null;
        _scrollOnNextLoad = null;
        _offsetOnNextLoad = null;
    }

    private static ILogger Logger
        => _loggerFactoryGetter?.Invoke().CreateLogger<HtmlViewer>() ?? NullLogger<HtmlViewer>.Instance;

    private static void OnHtmlContentChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        => ((HtmlViewer)d).Load((string?)e.NewValue);

    private void Load(string? html)
    {
        ApplyColors();
        // The HTML becomes a text FlowDocument instead of being rendered, so its CSS, scripts and
        // images have no effect on what is shown.
        var (document, anchors) = HtmlToFlowDocument.Convert(html, OnLinkClicked);
        _anchors = anchors;
        _viewer.Document = document;

        var offset = _offsetOnNextLoad;
        var scrollTo = _scrollOnNextLoad;
        var search = _searchOnNextLoad;
        _offsetOnNextLoad = null;
        _scrollOnNextLoad = null;
        _searchOnNextLoad = null;
        if (offset is null && scrollTo is null && string.IsNullOrEmpty(search))
            return;

        // Scrolling needs the new document laid out first.
        Dispatcher.BeginInvoke(DispatcherPriority.Loaded, () =>
        {
            if (offset is double o)
                FindScrollViewer(_viewer)?.ScrollToVerticalOffset(o);
            if (scrollTo is not null)
                ScrollAsync(scrollTo);
            if (!string.IsNullOrEmpty(search))
                SelectFirst(document, search);
        });
    }

    private void OnLinkClicked(string href)
    {
        Logger.LogDebug("Link clicked: {Href}", href);
        var command = LinkClickedCommand;
        if (command?.CanExecute(href) == true)
            command.Execute(href);
    }

    private void SelectFirst(FlowDocument document, string text)
    {
        for (var pointer = document.ContentStart; pointer != null; pointer = pointer.GetNextContextPosition(LogicalDirection.Forward))
        {
            if (pointer.GetPointerContext(LogicalDirection.Forward) != TextPointerContext.Text)
                continue;
            var index = pointer.GetTextInRun(LogicalDirection.Forward).IndexOf(text, StringComparison.CurrentCultureIgnoreCase);
            if (index < 0)
                continue;
            var start = pointer.GetPositionAtOffset(index);
            var end = start.GetPositionAtOffset(text.Length);
            _viewer.Selection?.Select(start, end);
            start.Paragraph?.BringIntoView();
            return;
        }
    }

    private void Print()
    {
        var dialog = new PrintDialog();
        if (dialog.ShowDialog() != true)
            return;

        // A separate copy, so the shown document keeps its layout.
        var (document, _) = HtmlToFlowDocument.Convert(HtmlContent, _ => { });
        document.PageWidth = dialog.PrintableAreaWidth;
        document.PageHeight = dialog.PrintableAreaHeight;
        document.ColumnWidth = dialog.PrintableAreaWidth;
        dialog.PrintDocument(((IDocumentPaginatorSource)document).DocumentPaginator, "HTML");
    }

    private void ApplyColors()
    {
        var c = _defaultBackgroundColor;
        Background = new SolidColorBrush(Color.FromArgb(c.A, c.R, c.G, c.B));
        var isDark = (0.299 * c.R + 0.587 * c.G + 0.114 * c.B) < 128;
        Foreground = isDark ? Brushes.White : Brushes.Black;
    }

    private static ScrollViewer? FindScrollViewer(DependencyObject parent)
    {
        for (int i = 0; i < VisualTreeHelper.GetChildrenCount(parent); i++)
        {
            var child = VisualTreeHelper.GetChild(parent, i);
            if (child is ScrollViewer sv)
                return sv;
            if (FindScrollViewer(child) is ScrollViewer found)
                return found;
        }
        return null;
    }

    private sealed class ViewerCommand : ICommand
    {
        private readonly Action<object?> _execute;

        public ViewerCommand(Action<object?> execute) => _execute = execute;

        public event EventHandler? CanExecuteChanged { add { } remove { } }

        public bool CanExecute(object? parameter) => true;

        public void Execute(object? parameter) => _execute(parameter);
    }
}
