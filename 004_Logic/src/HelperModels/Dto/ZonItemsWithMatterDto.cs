/*
 * Pairs a ZonItems record with its decryptable matter object.
 */
using Data.Models;
using Logic.Helpers;

namespace Logic.HelperModels.Dto;

public class ZonItemsWithMatterDto
{
    public ZonItems ZonItems { get; set; }
    public DecryptableZenrenex Matter { get; set; }
}
