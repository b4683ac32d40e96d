/*
 * Mutable record with a long key and nine nullable strings, from Version through Un. Id is its
 * only numeric field, so counts or codes stored here are compared as text.
 */
using System;

namespace Data.Models;

public partial class T110312
{
    public long Id { get; set; }

    public string? Version { get; set; }

    public string? Trida { get; set; }

    public string? Podtrida { get; set; }

    public string? Cisterna { get; set; }

    public string? Volne { get; set; }

    public string? Kusy { get; set; }

    public string? KlasKod { get; set; }

    public string? ObalSkup { get; set; }

    public string? Un { get; set; }
}
