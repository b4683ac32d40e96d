using RuntimeTemplater.Dtos;

namespace Logic.HelperModels;

/// <summary>
/// The equipment images shown for a matter: general, per person and additional (the additional
/// block only when AdditionalEnabled).
/// </summary>
public class EquipmentPreview
{
    public string GeneralTitle { get; set; }
    public List<EquipmentImageDto> GeneralItems { get; set; } = new();
    public string PerPersonTitle { get; set; }
    public List<EquipmentImageDto> PerPersonItems { get; set; } = new();
    public bool AdditionalEnabled { get; set; }
    public string AdditionalTitle { get; set; }
    public List<EquipmentImageDto> AdditionalItems { get; set; } = new();
}
