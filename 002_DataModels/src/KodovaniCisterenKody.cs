/*
 * Entity holding a Kod and an int Type against a nullable KcId.
 */
using System;

namespace Data.Models;

public partial class KodovaniCisterenKody
{
    public long Id { get; set; }

    public long? KcId { get; set; }

    public string? Kod { get; set; }

    public int? Type { get; set; }
}
