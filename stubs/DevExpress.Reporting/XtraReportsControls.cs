// Stand-in for DevExpress.XtraReports.UI controls and bands (DevExpress reporting package): only the members this project calls.
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Printing;
using DevExpress.Utils;
using DevExpress.XtraPrinting;
using DevExpress.XtraPrinting.Drawing;

namespace DevExpress.XtraReports.UI;

/// <summary>A report element that keeps the values put in it; nothing is drawn.</summary>
public class XRControl : Component
{
    public XRControl() : this(new XRControlCollection())
    {
    }

    protected XRControl(XRControlCollection controls)
    {
        Controls = controls;
    }

    public string Name { get; set; } = "";
    public virtual string Text { get; set; } = "";
    public object? Tag { get; set; }
    public XRControlCollection Controls { get; }
    public Color ForeColor { get; set; }
    public PaddingInfo Padding { get; set; }
    public TextAlignment TextAlignment { get; set; }
    public float HeightF { get; set; }
    public PointFloat LocationFloat { get; set; }
    public SizeF SizeF { get; set; }
    public Collection<ExpressionBinding> ExpressionBindings { get; } = new();

    public event PrintEventHandler? BeforePrint;

    /// <summary>Before the control prints: its Text bindings take their field from the row, then BeforePrint is raised.</summary>
    internal void RaiseBeforePrint(object? row)
    {
        foreach (var binding in ExpressionBindings)
            if (binding.PropertyName == nameof(Text))
                Text = binding.Evaluate(row)?.ToString() ?? "";
        BeforePrint?.Invoke(this, new PrintEventArgs());
    }
}

/// <summary>Binds a property to a field of the current row, written "[Field]" or "[Field.SubField]".</summary>
public class ExpressionBinding
{
    public ExpressionBinding(string eventName, string propertyName, string expression)
    {
        PropertyName = propertyName;
        Expression = expression;
    }

    public string PropertyName { get; }
    public string Expression { get; }

    internal object? Evaluate(object? row)
    {
        var value = row;
        foreach (var field in Expression.Trim('[', ']').Split('.'))
            value = value == null ? null : value.GetType().GetProperty(field)!.GetValue(value);
        return value;
    }
}

public class XRControlCollection : Collection<XRControl>
{
    public void AddRange(XRControl[] controls)
    {
        foreach (var control in controls)
            Add(control);
    }
}

public class Band : XRControl
{
    public Band()
    {
    }

    protected Band(XRControlCollection controls) : base(controls)
    {
    }

    public SubBandCollection SubBands { get; } = new();
}

public class SubBand : Band
{
}

public class SubBandCollection : Collection<SubBand>
{
}

public class BandCollection : XRControlCollection
{
}

public class DetailBand : Band
{
}

public class TopMarginBand : Band
{
}

public class BottomMarginBand : Band
{
}

public class PageHeaderBand : Band
{
}

public class ReportFooterBand : Band
{
}

/// <summary>Prints its own controls once, then its bands once per row of its data source, that row being the current row.</summary>
public class DetailReportBand : Band
{
    internal List<Band> Bands { get; } = new();
    internal object? CurrentRow { get; set; }

    public object? DataSource { get; set; }

    public object? GetCurrentRow() => CurrentRow;
}

public class XRLabel : XRControl
{
}

public class XRTableCell : XRLabel
{
}

public class XRTableRow : XRControl
{
}

public class XRTable : XRControl
{
}

public class XRPanel : XRControl
{
}

public class XRLine : XRControl
{
}

public class XRPageInfo : XRControl
{
}

public class XRCheckBox : XRControl
{
    public bool Checked { get; set; }
}

public class XRPictureBox : XRControl
{
    public ImageSource? ImageSource { get; set; }
    public ImageSizeMode Sizing { get; set; }
}

public class XRWatermark
{
    private Font? _font;

    public string Text { get; set; } = "";
    public int TextTransparency { get; set; }
    public bool ShowBehind { get; set; }

    /// <summary>Created on first read, since System.Drawing fonts exist only on Windows.</summary>
    public Font Font
    {
        get => _font ??= new Font(FontFamily.GenericSansSerif, 36);
        set => _font = value;
    }

    public Color ForeColor { get; set; }
    public bool ImageTiling { get; set; }
}
