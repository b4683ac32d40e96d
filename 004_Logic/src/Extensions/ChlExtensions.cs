/*
 * Marks a checklist as locked by writing a reserved code into its RecIco field, and clears that
 * field to unlock it. A null checklist always counts as unlocked and is never changed.
 */
using Data.Models;

namespace Logic.Extensions;

public static class ChlExtensions
{
    private const string _lockedChecklistCode = "_LOCKED_";

    public static bool IsLocked(this Chl? chl)
    {
        if (chl is null) return false;
        return chl.RecIco == _lockedChecklistCode;
    }

    public static void SetIsLocked(this Chl? chl, bool isLocked)
    {
        if (chl is null) return;
        if (isLocked) chl.Lock();
        else chl.Unlock();
    }
    
    public static void Lock(this Chl? chl)
    {
        if (chl is null) return;
        chl.RecIco = _lockedChecklistCode;
    }
    
    public static void Unlock(this Chl? chl)
    {
        if (chl is null) return;
        // Unlocking sets RecIco to null, so any other value the field held is lost too.
        chl.RecIco = null;
    }
}
