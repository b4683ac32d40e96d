using System;

namespace Data.Models;

/// <summary>
/// Words of the user interface, read by DbHelper.GetWord by Key, Page and language.
/// </summary>
public partial class Lang
{
    public long Id { get; set; }

    public string? Page { get; set; }

    public string? Key { get; set; }

    /// <summary>
    /// Language code (CZ, EN, ...). Named Lang1 because a member cannot share its enclosing class's name.
    /// </summary>
    public string? Lang1 { get; set; }

    /// <summary>
    /// Stored line breaks are the two-character sequence \r\n written literally.
    /// </summary>
    public string? Text { get; set; }
}
