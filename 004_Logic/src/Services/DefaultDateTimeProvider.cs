/*
 * Supplies the current local time by returning DateTime.Now.
 */
using Logic.Services.Abstractions;

namespace Logic.Services;

public class DefaultDateTimeProvider : IDateTimeProvider
{
    public DateTime Now()
    {
        return DateTime.Now;
    }
}
