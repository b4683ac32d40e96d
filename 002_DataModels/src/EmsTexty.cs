using System;

namespace Data.Models;

/// <summary>
/// The title of an Ems schedule per language.
/// </summary>
public partial class EmsTexty
{
    public long Id { get; set; }

    public long? EmsId { get; set; }

    public string? Lang { get; set; }

    public string? Text { get; set; }
}
