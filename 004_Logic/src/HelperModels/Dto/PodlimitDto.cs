/*
 * Carries one editable matter row with its amount and unit. Setting Amount stores the value and
 * then runs the callback passed in, so the owner can recompute totals.
 */
using Logic.HelperModels.Enums;
using Logic.Helpers;

namespace Logic.HelperModels.Dto;

public class PodlimitDto
{
    private readonly Action _onAmountChangedAction;

    public PodlimitDto(Action onAmountChangedAction)
    {
        _onAmountChangedAction = onAmountChangedAction;
    }

    public DecryptableZenrenex OriginalMatter { get; set; }
    public string Un { get; set; }
    public string Name { get; set; }
    public string Class { get; set; }
    public string ClassCode { get; set; }
    public string? CaseClass { get; set; }
    public string? ActualClass { get; set; }

    private decimal _amount;
    public decimal Amount
    {
        get => _amount;
        set
        {
            _amount = value;
            // Runs on every assignment, even when the value is unchanged; a null callback is
            // skipped.
            _onAmountChangedAction?.Invoke();
        }
    }
    public PodlimitUnit Unit { get; set; }
}
