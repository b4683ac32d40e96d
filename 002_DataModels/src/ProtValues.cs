/*
 * Field and Value string pair, plus a separate MemoValue, for a nullable int ProtId typed like
 * Prot.Id.
 */
namespace Data.Models;

public partial class ProtValues
{
    public int Id { get; set; }

    public int? ProtId { get; set; }

    public string? Field { get; set; }

    public string? Value { get; set; }

    public string? MemoValue { get; set; }
}
