/*
 * Four explicitly numbered statuses; Denied is 0 and therefore the default.
 */
namespace Logic.HelperModels.Enums
{
    public enum MatterStatus
    {
        Denied = 0,
        Not = 1,
        Fish = 2,
        Ok = 3,
    }
}
