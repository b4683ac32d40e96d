namespace Logic.HelperModels.Dto;

/// <summary>
/// A note shown under the safety signs; Link is the chapter it points to.
/// </summary>
public class ZenrenexZnackyNote
{
    public string Text { get; set; }
    public string Link { get; set; }
    public bool Accented { get; set; }
}
