namespace Logic.HelperModels.Predpisy;

/// <summary>
/// A page in two variants: with the changes against the previous edition marked, and without.
/// </summary>
public class HtmlCode
{
    public string? CodeWithChanges { get; set; }
    public string? CodeWithoutChanges { get; set; }

    /// <summary>
    /// True only when both variants are there, so switching between them shows a page.
    /// </summary>
    public bool HasCode => !string.IsNullOrEmpty(CodeWithChanges) && !string.IsNullOrEmpty(CodeWithoutChanges);
}
