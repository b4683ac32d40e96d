using System;
using System.Globalization;
using Logic.Extensions;
using Logic.Features.Settings;
using Logic.Helpers;
using Logic.HelperModels;
using Logic.Services.Abstractions;

namespace Pellato.Wpf.Converters;

/// <summary>
/// Single-value form of the name converter, taking the language from app settings instead of a
/// binding.
/// </summary>
public class DecryptableZenrenexNameTranslateConverter : ConverterBase
{
    private readonly bool _initialized;
    private LanguageCode _lang;
    private ICryptor _cryptor;

    private void EnsureInitialized()
    {
        if (!_initialized)
        {
            // Settings and cryptor are resolved from DI at conversion time, so DI must be
            // configured before the first DecryptableZenrenex is bound.
            var settings = DI.Resolve<IAppSettings>();
            _lang = settings.PrefferedLanguage.Value;
            _cryptor = DI.Resolve<ICryptor>();
        }
    }

    public override object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
        if (value is DecryptableZenrenex zenrenex)
        {
            EnsureInitialized();
            return zenrenex.GetFullNameByLang(_cryptor, _lang);
        }

        // Values that are not DecryptableZenrenex pass through unchanged.
        return value;
    }
}
