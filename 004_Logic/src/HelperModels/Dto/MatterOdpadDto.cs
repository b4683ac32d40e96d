namespace Logic.HelperModels.Dto;

/// <summary>
/// A matter linked to a waste code (OdpadyVazby row with the matter's fields). LatkaId is text,
/// as stored in OdpadyVazby.
/// </summary>
public class MatterOdpadDto
{
    public string? LatkaId { get; set; }
    public string? Un { get; set; }
    public string? Nr { get; set; }
    public string? Name { get; set; }
    public string? P5 { get; set; }
    public string? P6 { get; set; }
    public string? P8 { get; set; }
    public string PozCz { get; set; }
}
