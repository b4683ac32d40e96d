/*
 * Shows a decryptable name in the preferred language; the cryptor is resolved on first use, but
 * the language is read once when the class initializes, so later setting changes are not seen.
 */
using Logic.Helpers;
using Logic.Extensions;
using Logic.Features.Settings;
using Logic.HelperModels;
using Logic.Services.Abstractions;

namespace Logic.SharedConverters;

public static class DecryptableZenrenexNameDisplay
{
    private static readonly System.Lazy<ICryptor> _cryptor = new(DI.Resolve<ICryptor>);
    private static readonly System.Lazy<LanguageCode> _lang = new(DI.Resolve<IAppSettings>().PrefferedLanguage.Value);

    public static string Convert(DecryptableZenrenex matter)
    {
        return matter.GetFullNameByLang(_cryptor.Value, _lang.Value);
    }
}
