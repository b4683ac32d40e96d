// Stand-in for DevExpress.XtraPrinting (DevExpress reporting package): only the members this project calls.
namespace DevExpress.XtraPrinting;

public struct PaddingInfo
{
    public PaddingInfo(int left, int right, int top, int bottom, float dpi)
    {
        Left = left;
        Right = right;
        Top = top;
        Bottom = bottom;
        Dpi = dpi;
    }

    public int Left { get; set; }
    public int Right { get; set; }
    public int Top { get; set; }
    public int Bottom { get; set; }
    public float Dpi { get; set; }
}

public enum TextAlignment
{
    TopLeft,
    MiddleLeft,
}

public enum ImageSizeMode
{
    StretchImage,
}

/// <summary>Export formats a preview can offer; the project hides all but None and Image.</summary>
public enum ExportFormat
{
    None,
    Pdf,
    Docx,
    Image,
}

public enum DocxExportMode
{
    SingleFilePageByPage,
}

public class DocxExportOptions
{
    public bool AllowFloatingPictures { get; set; }
    public bool ExportPageBreaks { get; set; }
    public DocxExportMode ExportMode { get; set; }
    public bool TableLayout { get; set; }
}

public class ExportOptions
{
    public PrintPreviewOptions PrintPreview { get; } = new();
}

public class PrintPreviewOptions
{
    public string DefaultFileName { get; set; } = "";
}
