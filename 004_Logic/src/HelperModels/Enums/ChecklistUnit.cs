/*
 * Checklist quantity units (kilograms, litres and cubic metres), explicitly numbered from 0.
 */
namespace Logic.HelperModels.Enums
{
    public enum ChecklistUnit
    {
        Kg = 0,
        L = 1,
        m3 = 2,
    }
}
