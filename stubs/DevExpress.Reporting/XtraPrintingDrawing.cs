// Stand-in for DevExpress.XtraPrinting.Drawing (DevExpress reporting package): only the members this project calls.
using System.Drawing;

namespace DevExpress.XtraPrinting.Drawing;

/// <summary>Holds the image given to a picture box; nothing draws it.</summary>
public class ImageSource
{
    public ImageSource(Image image)
    {
        Image = image;
    }

    public Image Image { get; }
}
