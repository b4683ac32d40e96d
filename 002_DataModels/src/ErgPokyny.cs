/*
 * Entity holding a Nazev with Spec and Podkat numbers.
 */
using System;

namespace Data.Models;

public partial class ErgPokyny
{
    public long Id { get; set; }

    public string? Nazev { get; set; }

    public long? Spec { get; set; }

    public int? Podkat { get; set; }
}
