using Logic.HelperModels.Drawing;


namespace Logic.HelperModels.Dto;

/// <summary>
/// Třída reprezentující DTO (data transfer object) pro označení vozidla se zadaným seznamem
/// definic vozidel
/// </summary>
public class OznaceniVozidlaDto
{
    /// <summary>
    /// Text, který je zobrazen v radiobuttonu
    /// Např. "Ca 2, Sklp 2"
    /// </summary>
    public string Text { get; set; }

    /// <summary>
    /// Přípona názvu obrázku.
    /// </summary>
    public string ImageNameSuffix { get; set; }

    /// <summary>
    /// Příznak, jestli je radio dostupné či nikoliv
    /// </summary>
    public bool IsEnabled { get; set; }

    /// <summary>
    /// List definic vozidel
    /// </summary>
    public List<VehicleDefinition> VehicleDefinitions { get; }

    /// <summary>
    /// Konstruktor pro toto dto
    /// </summary>
    /// <param name="vehicleDefinitions">List definic vozidel, ze kterého se vytvoří dto</param>
    public OznaceniVozidlaDto(List<VehicleDefinition> vehicleDefinitions)
    {
        // Stores the caller's list reference itself, not a copy, so later changes to that list
        // show here; the property has no setter, so this is its only assignment.
        VehicleDefinitions = vehicleDefinitions;
    }
}
