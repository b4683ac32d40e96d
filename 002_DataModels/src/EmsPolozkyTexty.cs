using System;

namespace Data.Models;

/// <summary>
/// The text of an EmsPolozky item per language, stored encrypted.
/// </summary>
public partial class EmsPolozkyTexty
{
    public long Id { get; set; }

    public long? EmsPolozkaId { get; set; }

    public string? Lang { get; set; }

    public string? Text { get; set; }
}
