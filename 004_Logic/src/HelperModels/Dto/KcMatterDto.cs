using Logic.Helpers;

namespace Logic.HelperModels.Dto;

/// <summary>
/// A matter as listed for tank codes; Name is decrypted on demand.
/// </summary>
public class KcMatterDto
{
    public DecryptableText Name { get; set; }
    public string Un { get; set; }
    public string? Nr { get; set; }
    public string? P12 { get; set; }
    public string? P14 { get; set; }
}
