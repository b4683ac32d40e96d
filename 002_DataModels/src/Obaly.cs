/*
 * Mutable record with a long key and six nullable strings, among them Version, Name and Type.
 */
using System;

namespace Data.Models;

public partial class Obaly
{
    public long Id { get; set; }

    public string? Version { get; set; }

    public string? Name { get; set; }

    public string? Type { get; set; }

    public string? Desc1 { get; set; }

    public string? Desc2 { get; set; }

    public string? Odkaz { get; set; }
}
