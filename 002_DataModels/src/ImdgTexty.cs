/*
 * Entity giving a P17 text per Lang for an ImdgId; its own Id is an int.
 */
namespace Data.Models;

public partial class ImdgTexty
{
    public int Id { get; set; }

    public long? ImdgId { get; set; }

    public string? Lang { get; set; }

    public string? P17 { get; set; }
}
