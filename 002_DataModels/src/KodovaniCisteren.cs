/*
 * Entity holding one Kod of a Version under a long Id.
 */
using System;

namespace Data.Models;

public partial class KodovaniCisteren
{
    public long Id { get; set; }

    public string? Version { get; set; }

    public string? Kod { get; set; }
}
