// Stand-in for DevExpress.Xpf.Printing.DocumentPreviewControl (DevExpress WPF printing package): only the members this project calls.
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using DevExpress.XtraPrinting;

namespace DevExpress.Xpf.Printing;

/// <summary>Plain stand-in: keeps the document it is given and the hidden export formats; nothing is drawn.</summary>
public class DocumentPreviewControl : Control
{
    public static readonly DependencyProperty DocumentSourceProperty = DependencyProperty.Register(
        nameof(DocumentSource), typeof(object), typeof(DocumentPreviewControl), new PropertyMetadata(null));

    public object? DocumentSource
    {
        get => GetValue(DocumentSourceProperty);
        set => SetValue(DocumentSourceProperty, value);
    }

    public List<ExportFormat> HiddenExportFormats { get; } = new();
}
