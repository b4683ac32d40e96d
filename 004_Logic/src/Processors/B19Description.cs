/*
 * Description variants; SB19Q comes first and is the default value (0).
 */
namespace Logic.Processors
{
    public enum B19Description
    {
        SB19Q,
        SB19V,
        SB19
    }
}
