using Data.Models;
using Logic.Helpers;

namespace Logic.HelperModels.Dto;

/// <summary>
/// Keeps an NlItems record together with its matter; Matter is null when the matter was not found.
/// </summary>
public class NlItemsWithMatterDto
{
    public NlItems NlItems { get; set; }
    public DecryptableZenrenex? Matter { get; set; }
}
