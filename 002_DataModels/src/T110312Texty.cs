/*
 * Row of Lang and Text strings with a nullable long T110312Id typed like T110312.Id.
 */
namespace Data.Models;

public partial class T110312Texty
{
    public long Id { get; set; }

    public long? T110312Id { get; set; }

    public string? Lang { get; set; }

    public string? Text { get; set; }
}
