/*
 * Load status outcomes with Allowed as the default, keeping Denied and Prohibited as separate
 * members.
 */
namespace Logic.Processors
{
    public enum CommonLoadStatus
    {
        Allowed,
        Denied,
        Conditional,
        Prohibited,
    }
}
