/*
 * Keys for code sections, grouped under Main_ and Secondary_ prefixes plus Essentials, with
 * implicit values starting at 0.
 */
namespace Logic.Helpers.CodeLoading
{
    public enum CodeSectionKey
    {
        Essentials,
        Main_Zenrenex,
        Main_Chem,
        Main_Distances,
        Main_Imdg,
        Secondary_Podm,
        Secondary_Kus,
        Secondary_Prepr,
        Secondary_Cist,
        Secondary_ZvlUstan
    }
}
