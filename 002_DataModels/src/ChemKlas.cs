/*
 * Entity pairing a Trida with its Kod under a long Id.
 */
using System;

namespace Data.Models;

public partial class ChemKlas
{
    public long Id { get; set; }

    public string? Trida { get; set; }

    public string? Kod { get; set; }
}
