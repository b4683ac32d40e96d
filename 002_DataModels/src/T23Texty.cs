/*
 * Row of Lang and Text strings with a nullable long T23Id typed like T23.Id.
 */
namespace Data.Models;

public partial class T23Texty
{
    public int Id { get; set; }

    public long? T23Id { get; set; }

    public string? Lang { get; set; }

    public string? Text { get; set; }
}
