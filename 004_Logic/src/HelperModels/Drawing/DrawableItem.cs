using Data.Models;
using SkiaSharp;


namespace Logic.HelperModels.Drawing;

/// <summary>
/// Třída pro jeden vykreslovaný prvek na vozidle, tedy obdélníček oranžové tabulky, obrázek nebo skupinu značek
/// </summary>
public class DrawableItem
{
    /// <summary>
    /// Pořadí, definuje, pokud se prvky překrývají, který se vykreslí přes který.
    /// V tomhle pořadí se to vykresluje, takže poslední prvek je nahoře
    /// </summary>
    public int Order { get; set; } = 1000;

    /// <summary>
    /// Podmínka, kdy se prvek vykreslí
    /// </summary>
    public Func<Zenrenex, bool>? Condition { get; set; }

    /// <summary>
    /// Pro danou látku určí, jestli se prvek vykreslí.
    /// </summary>
    public bool CanBeDrawn(Zenrenex matter)
    {
        // With no condition the item is drawn for every matter; combined with the default Order of
        // 1000, such items land above items with a small explicit Order.
        if (Condition == null) return true;

        return Condition(matter);
    }
}
