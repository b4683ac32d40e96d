namespace Logic.HelperModels.Dto;

/// <summary>
/// One row of the consignment note list: the Nl Id with the fields the list shows.
/// </summary>
public class NaklDokladDto
{
    public long Id { get; set; }
    public string? Cislo { get; set; }
    public string? Odesilatel { get; set; }
    public string? Prijemce { get; set; }
    public bool Archiv { get; set; }
}
