using SkiaSharp;


namespace Logic.HelperModels.Drawing;

/// <summary>
/// Definice jednoho druhu vozidla, které bude možné tisknout.
/// </summary>
public class VehicleDefinition
{
    /// <summary>
    /// Název obrázku vozidla
    /// </summary>
    public string ImageName { get; }

    /// <summary>
    /// List polí pro umístění oranžových tabulek pro daný typ vozidla
    /// </summary>
    public List<OrangeBox> OrangeBoxes { get; set; } = new();

    /// <summary>
    /// Definice míst pro umístění značek pro daný typ vozidla
    /// </summary>
    public List<SignCollection> SignCollections { get; set; } = new();

    /// <summary>
    /// Extra picture layers drawn together with the vehicle image, each placed among other items by
    /// its Order.
    /// </summary>
    public List<ImageLayer> AdditinalImageLayers { get; set; } = new();

    public VehicleDefinition(string imageName)
    {
        ImageName = imageName;
    }

    /// <summary>
    /// Builds a new list on each call, so callers may sort or filter it without touching the
    /// definition; entries come as layers, then orange boxes, then sign collections.
    /// </summary>
    public List<DrawableItem> GetDrawables()
    {
        var list = new List<DrawableItem>();
        list.AddRange(AdditinalImageLayers);
        list.AddRange(OrangeBoxes);
        list.AddRange(SignCollections);

        return list;
    }
}
