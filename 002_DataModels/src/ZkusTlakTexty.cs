/*
 * Row of Lang and Text strings with a nullable long ZkusTlakId typed like ZkusTlak.Id.
 */
namespace Data.Models;

public partial class ZkusTlakTexty
{
    public long Id { get; set; }

    public long? ZkusTlakId { get; set; }

    public string? Lang { get; set; }

    public string? Text { get; set; }
}
