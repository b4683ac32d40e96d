/*
 * Supported languages; SystemDefault comes last with value 6, so the default value (0) is CZ.
 */
namespace Logic.HelperModels
{
    public enum LanguageCode
    {
        CZ,
        EN,
        DE,
        SK,
        FR,
        PL,
        SystemDefault,
    }
}
