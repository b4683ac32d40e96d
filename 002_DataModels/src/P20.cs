/*
 * Mutable record with a long key and nullable Version and Kod strings.
 */
using System;

namespace Data.Models;

public partial class P20
{
    public long Id { get; set; }

    public string? Version { get; set; }

    public string? Kod { get; set; }
}
