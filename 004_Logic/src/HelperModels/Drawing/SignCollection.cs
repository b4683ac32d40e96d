using SkiaSharp;


namespace Logic.HelperModels.Drawing;

/// <summary>
/// Třída reprezentující kolekci značek a příslušný obdélníček na plátně SKCanvas
/// </summary>
public class SignCollection : DrawableItem
{
    /// <summary>
    /// Obdélníček na plátně SKCanvas, do kterého se značky vykreslují.
    /// </summary>
    public SKRect Placement { get; set; }
}
