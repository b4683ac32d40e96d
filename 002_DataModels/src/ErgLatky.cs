/*
 * Entity pairing a Cislo and Nr with an ErgId within a Version.
 */
using System;

namespace Data.Models;

public partial class ErgLatky
{
    public long Id { get; set; }

    public string? Version { get; set; }

    public string? Cislo { get; set; }

    public string? Nr { get; set; }

    public string? ErgId { get; set; }
}
