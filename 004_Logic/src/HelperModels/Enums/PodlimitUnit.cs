/*
 * Two units: kilograms (0) and litres (1).
 */
namespace Logic.HelperModels.Enums
{
    public enum PodlimitUnit
    {
        Kg = 0,
        L = 1,
    }
}
