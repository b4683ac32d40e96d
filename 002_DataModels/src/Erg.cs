/*
 * Entity giving the Name of an ErgId in one Version and Lang.
 */
using System;

namespace Data.Models;

public partial class Erg
{
    public long Id { get; set; }

    public string? Version { get; set; }

    public string? Lang { get; set; }

    public string? ErgId { get; set; }

    public string? Name { get; set; }
}
