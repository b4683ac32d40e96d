namespace Logic.HelperModels.Dto;

/// <summary>
/// Node of the packaging tree. Name is the code ("0" for a group, "1A1" for a packaging),
/// DisplayName the shown text. A node without children is a packaging whose content can be
/// loaded (IsValue).
/// </summary>
public class ObalDto
{
    public ObalDto(string name, string displayName)
    {
        Name = name;
        DisplayName = displayName;
    }

    public string Name { get; }
    public string DisplayName { get; }
    public List<ObalDto> Children { get; set; } = new();
    public bool IsValue => Children.Count == 0;
    public bool IsHidden { get; set; }

    /// <summary>
    /// The rendered HTML of a packaging, cached after the first load.
    /// </summary>
    public string? HtmlCode { get; set; }

    public override string ToString()
    {
        return DisplayName;
    }
}
