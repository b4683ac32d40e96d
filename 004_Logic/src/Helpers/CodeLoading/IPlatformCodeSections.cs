/*
 * Chooses, from one CodeSections set, which main and secondary sections a platform offers and
 * which of them start selected.
 */
namespace Logic.Helpers.CodeLoading
{
    public interface IPlatformCodeSections
    {
        CodeSection[] GetMainSections(CodeSections sections);
        CodeSection[] GetDefaultSelectedMainSections(CodeSections sections);
        CodeSection[] GetSecondarySections(CodeSections sections);
        CodeSection[] GetDefaultSelectedSecondarySections(CodeSections sections);
    }
}
