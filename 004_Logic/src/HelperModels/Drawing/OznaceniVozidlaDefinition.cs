namespace Logic.HelperModels.Drawing;

/// <summary>
/// A vehicle marking choice: its category number and the vehicle images drawn for it (one or two).
/// </summary>
public class OznaceniVozidlaDefinition
{
    public OznaceniVozidlaDefinition(int category, params VehicleDefinition[] defs)
    {
        Category = category;
        VehicleDefinitions = defs.ToList();
    }

    public int Category { get; }

    public List<VehicleDefinition> VehicleDefinitions { get; }
}
