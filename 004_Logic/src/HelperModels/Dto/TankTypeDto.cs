/*
 * Pairs a display name with the tank type strings it allows.
 */
namespace Logic.HelperModels.Dto;

public class TankTypeDto
{
    public string? DisplayName { get; set; }

    public List<string>? AllowedTankTypes { get; set; }
}
