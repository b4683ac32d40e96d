/*
 * Key and Value string pair under a long Id, and either string may be null.
 */
namespace Data.Models;

public partial class Setting
{
    public long Id { get; set; }

    public string? Key { get; set; }

    public string? Value { get; set; }
}
