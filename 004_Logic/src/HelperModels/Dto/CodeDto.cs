namespace Logic.HelperModels.Dto;

/// <summary>
/// A group of portable tank instruction codes; HtmlContentGenerator builds its page, HtmlContent
/// keeps the last built one.
/// </summary>
public class CodeDto
{
    public Func<int, bool> ContainsCode { get; set; }
    public string DisplayName { get; set; }
    public Func<string>? HtmlContentGenerator { get; set; }
    public string? HtmlContent { get; set; }
    public bool SupportsViewAll { get; set; }

    public override string ToString()
    {
        return DisplayName;
    }
}
