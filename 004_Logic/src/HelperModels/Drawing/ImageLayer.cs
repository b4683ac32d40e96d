namespace Logic.HelperModels.Drawing;

/// <summary>
/// Třída, která definuje obrázek jako vrstvu
/// </summary>
public class ImageLayer : DrawableItem
{
    /// <summary>
    /// Název bitmapy
    /// </summary>
    public string ImageName { get; set; }
}
