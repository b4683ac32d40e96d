namespace Logic.HelperModels.Dto;

/// <summary>
/// One ERG guide; FullHtml caches the rendered page.
/// </summary>
public class ErgDto
{
    public string Number { get; set; }
    public string Name { get; set; }
    public string? FullHtml { get; set; }
    public bool IsHidden { get; set; }

    public override string ToString()
    {
        return $"{Number} - {Name}";
    }
}
