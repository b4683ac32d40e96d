/*
 * Mutable record with a long key, Version and Name strings, an int Poradi, and SoVo, SoKus, VoVo,
 * VoKus and Pozn strings.
 */
using System;

namespace Data.Models;

public partial class P7
{
    public long Id { get; set; }

    public string? Version { get; set; }

    public string? Name { get; set; }

    public int? Poradi { get; set; }

    public string? SoVo { get; set; }

    public string? SoKus { get; set; }

    public string? VoVo { get; set; }

    public string? VoKus { get; set; }

    public string? Pozn { get; set; }
}
