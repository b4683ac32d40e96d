/*
 * Entity linking an ErgId of a Version and Lang to a PokynId, with a Poradi number.
 */
using System;

namespace Data.Models;

public partial class ErgGuide
{
    public long Id { get; set; }

    public string? Version { get; set; }

    public string? Lang { get; set; }

    public string? ErgId { get; set; }

    public long? PokynId { get; set; }

    public int? Poradi { get; set; }
}
