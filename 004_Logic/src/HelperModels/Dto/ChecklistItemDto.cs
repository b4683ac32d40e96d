using Logic.HelperModels.Enums;

namespace Logic.HelperModels.Dto;

/// <summary>
/// One checklist line; changing Pocet notifies the owner through the callback passed in, so the
/// owner can recount its sum.
/// </summary>
public class ChecklistItemDto
{
    private readonly Action _updatePocetSum;

    public ChecklistItemDto(Action updatePocetSum)
    {
        _updatePocetSum = updatePocetSum;
    }

    public int? LatkaId { get; set; }
    public int? Item { get; set; }
    public string? Nazev { get; set; }
    public string Un { get; set; }
    public string? P3a { get; set; }
    public string? P3b { get; set; }
    public string? P4 { get; set; }
    public string? P15 { get; set; }

    private decimal? _pocet;
    public decimal? Pocet
    {
        get => _pocet;
        set
        {
            _pocet = value;
            _updatePocetSum?.Invoke();
        }
    }

    public bool PocetN { get; set; }
    public ChecklistUnit Unit { get; set; }
}
