/*
 * Carries one tank code with its id and tooltip text.
 */
namespace Logic.HelperModels.Dto;

public class TankCodeDto
{
    public long Id { get; set; }

    public string? Code { get; set; }

    public string? Tooltip { get; set; }
}
