namespace Pellato.Wpf.UiHelpers;

/// <summary>
/// State machine class for counting clicks
/// </summary>
public class ClickStreakMachine
{
    private readonly int _requiredClicks;
    private readonly TimeSpan _maxClickSpacing;
    private readonly Action _action;

    private int _clickStreak;
    /// <summary>
    /// MinValue means no click has been seen yet.
    /// </summary>
    private DateTime _lastClickedAt = DateTime.MinValue;

    /// <summary>
    /// Default constructor.
    /// </summary>
    /// <param name="requiredClicks">Required clicks to trigger the provided action</param>
    /// <param name="maxClickSpacing">Maximum time interval between the clicks</param>
    /// <param name="action">Action to trigger after the threshold is reached</param>
    public ClickStreakMachine(int requiredClicks, TimeSpan maxClickSpacing, Action action)
    {
        _requiredClicks = requiredClicks;
        _maxClickSpacing = maxClickSpacing;
        _action = action;
    }

    /// <summary>
    /// Registers the click
    /// </summary>
    public void Click()
    {
        // Local clock; spacing is measured between consecutive clicks, not from the first.
        DateTime currentTime = DateTime.Now;

        switch (_clickStreak)
        {
            // The first click of a streak only starts counting and never fires, even if
            // requiredClicks is 1 or less.
            case 0:
                _clickStreak++;
                _lastClickedAt = currentTime;
                break;
            default:
                // A gap equal to the spacing still continues the streak; a longer gap restarts it
                // at 1, counting this click.
                if (currentTime - _lastClickedAt > _maxClickSpacing)
                {
                    _clickStreak = 1;
                    _lastClickedAt = currentTime;
                    break;
                }

                _clickStreak++;
                _lastClickedAt = currentTime;

                // Example: 3 clicks, 500 ms spacing: clicks at 0, 400, 800 ms fire; 0, 600
                // restarts.
                if (_clickStreak >= _requiredClicks)
                {
                    _action?.Invoke();
                    // Reset to 0 so the next click starts a fresh streak.
                    _clickStreak = 0;
                }
                break;
        }
    }
}
