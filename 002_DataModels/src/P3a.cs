/*
 * Mutable record with a long key and nullable Version and Trida strings.
 */
using System;

namespace Data.Models;

public partial class P3a
{
    public long Id { get; set; }

    public string? Version { get; set; }

    public string? Trida { get; set; }
}
