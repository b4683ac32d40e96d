using System;

namespace Data.Models;

/// <summary>
/// The text of an EmsVety caption per language.
/// </summary>
public partial class EmsVetyTexty
{
    public long Id { get; set; }

    public long? EmsVetaId { get; set; }

    public string? Lang { get; set; }

    public string? Text { get; set; }
}
