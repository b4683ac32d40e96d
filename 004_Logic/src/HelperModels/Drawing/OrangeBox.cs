using SkiaSharp;


namespace Logic.HelperModels.Drawing;

/// <summary>
/// Třída pro umístění jednoho obdélníčku pro oranžovou tabulku.
/// </summary>
public class OrangeBox : DrawableItem
{
    /// <summary>
    /// Umístění obdélníčku na obrázku vozidla
    /// </summary>
    public SKRect Placement { get; set; }

    /// <summary>
    /// Příznak, jestli je daná oranžová tabulka prázdná
    /// </summary>
    public bool IsEmpty { get; set; }
}
