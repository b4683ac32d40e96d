/*
 * Mutable record with nullable Lang, Text and Nazev strings against a nullable long MdId typed
 * like Md.Id.
 */
namespace Data.Models;

public partial class MdTexty
{
    public long Id { get; set; }

    public long? MdId { get; set; }

    public string? Lang { get; set; }

    public string? Text { get; set; }

    public string? Nazev { get; set; }
}
