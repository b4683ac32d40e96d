/*
 * Row of Lang and Text strings with a nullable long T50Id typed like T50.Id.
 */
namespace Data.Models;

public partial class T50Texty
{
    public int Id { get; set; }

    public long? T50Id { get; set; }

    public string? Lang { get; set; }

    public string? Text { get; set; }
}
