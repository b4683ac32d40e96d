/*
 * Row of Lang and Text strings with a nullable long T411196Id typed like T411196.Id.
 */
namespace Data.Models;

public partial class T411196Texty
{
    public long Id { get; set; }

    public long? T411196Id { get; set; }

    public string? Lang { get; set; }

    public string? Text { get; set; }
}
