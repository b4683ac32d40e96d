/*
 * Mutable data record with an int key and nullable Version, Un, Cmr and Type values.
 */
using System;

namespace Data.Models;

public partial class LatkaCmr
{
    public int Id { get; set; }

    public string? Version { get; set; }

    public string? Un { get; set; }

    public int? Cmr { get; set; }

    public int? Type { get; set; }
}
