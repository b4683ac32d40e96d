/*
 * Product editions with explicit values that don't follow the declaration order.
 */
namespace Logic.Config
{
    public enum PellaToVersion
    {
        Demo = 0,
        Offline = 25,

        Light = 5,
        Profi = 10,
        Check = 15,       
        Ultra = 20,
    }
}
