namespace Logic.HelperModels.Dto;

/// <summary>
/// One safety sign image: its name (e.g. "5.2"), the file path and an optional tooltip.
/// </summary>
public class ZenrenexImageDto
{
    public string ImageName { get; set; }
    public string ImagePath { get; set; }
    public string? ImageTip { get; set; }
}
