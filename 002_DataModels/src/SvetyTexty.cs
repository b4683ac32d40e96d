/*
 * Row of Lang and Text strings with a nullable int SvetaId typed like Svety.Id.
 */
namespace Data.Models;

public partial class SvetyTexty
{
    public int Id { get; set; }

    public int? SvetaId { get; set; }

    public string? Lang { get; set; }

    public string? Text { get; set; }
}
