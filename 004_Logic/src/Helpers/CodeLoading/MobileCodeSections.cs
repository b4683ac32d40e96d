namespace Logic.Helpers.CodeLoading;

/// <summary>
/// Mobile puts every section in the main group and leaves the secondary group empty. By default
/// only Main_Zenrenex is selected, so Secondary_Podm starts unselected, unlike on desktop.
/// </summary>
public class MobileCodeSections : IPlatformCodeSections
{
    public CodeSection[] GetMainSections(CodeSections sections)
    {
        return new[]
        {
            sections.Main_Zenrenex,
            sections.Main_Chem,
            sections.Main_Imdg,
            sections.Main_Distances,
            sections.Secondary_Podm,
            sections.Secondary_Kus,
            sections.Secondary_Prepr,
            sections.Secondary_Cist,
            sections.Secondary_ZvlUstan,
        };
    }

    public CodeSection[] GetSecondarySections(CodeSections sections)
    {
        return Array.Empty<CodeSection>();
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
        return Array.Empty<CodeSection>();
    }
}
