/*
 * Supplies the desktop grouping of code sections: four main and five secondary sections, with one
 * of each preselected. Each method returns a new array of the section instances already created on
 * the CodeSections passed in. CodeSections calls these methods from its constructor after creating
 * those instances, and later matches selections against them with Contains.
 */
namespace Logic.Helpers.CodeLoading;

/// <summary>
/// Desktop splits the sections into two groups. The default selection is Main_Zenrenex plus
/// Secondary_Podm.
/// </summary>
public class DesktopCodeSections : IPlatformCodeSections
{
    public CodeSection[] GetMainSections(CodeSections sections)
    {
        return new[]
        {
            sections.Main_Zenrenex,
            sections.Main_Chem,
            sections.Main_Imdg,
            sections.Main_Distances
        };
    }

    public CodeSection[] GetSecondarySections(CodeSections sections)
    {
        return new[]
        {
            sections.Secondary_Podm,
            sections.Secondary_Kus,
            sections.Secondary_Prepr,
            sections.Secondary_Cist,
            sections.Secondary_ZvlUstan
        };
    }

    public CodeSection[] GetDefaultSelectedMainSections(CodeSections sections)
    {
        return new[]
        {
            sections.Main_Zenrenex
        };
    }

    public CodeSection[] GetDefaultSelectedSecondarySections(CodeSections sections)
    {
        return new[]
        {
            sections.Secondary_Podm
        };
    }
}
