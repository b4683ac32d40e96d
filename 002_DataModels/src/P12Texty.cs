/*
 * Row of Lang, Text and Hint strings under an int key, with a nullable long P12Id typed like
 * P12.Id.
 */
namespace Data.Models;

public partial class P12Texty
{
    public int Id { get; set; }

    public long? P12Id { get; set; }

    public string? Lang { get; set; }

    public string? Text { get; set; }

    public string? Hint { get; set; }
}
