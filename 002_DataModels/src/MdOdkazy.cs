/*
 * Mutable record with a nullable long MdId, typed like Md.Id, and three nullable strings.
 */
namespace Data.Models;

public partial class MdOdkazy
{
    public long Id { get; set; }

    public long? MdId { get; set; }

    public string? Kapitola { get; set; }

    public string? Oddil { get; set; }

    public string? Zu { get; set; }
}
