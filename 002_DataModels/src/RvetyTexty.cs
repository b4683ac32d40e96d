/*
 * Row of Lang and Text strings with a nullable int RvetaId typed like Rvety.Id.
 */
namespace Data.Models;

public partial class RvetyTexty
{
    public int Id { get; set; }

    public int? RvetaId { get; set; }

    public string? Lang { get; set; }

    public string? Text { get; set; }
}
