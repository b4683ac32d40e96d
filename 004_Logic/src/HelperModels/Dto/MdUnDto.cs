namespace Logic.HelperModels.Dto;

/// <summary>
/// A multilateral agreement (Md) that applies to one UN number of a checklist (MdLatky row).
/// </summary>
public class MdUnDto
{
    public long MdId { get; set; }
    public string? Cislo { get; set; }
    public string? Un { get; set; }
    public string? Platnost { get; set; }
    public string? Ptv { get; set; }
}
