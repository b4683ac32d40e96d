/*
 * Applies a theme through ThemeHelper and stores it as the preferred theme, saving settings at
 * once; the current theme is read back from that stored setting, and settings come from the DI
 * container at construction.
 */
using Pellato.Wpf.Themes;
using Logic.Features.Settings;
using Logic.Helpers;
using Logic.HelperModels;
using Logic.Services.Abstractions;

namespace Pellato.Wpf.Implementations;

public class Themer : IThemer
{
    private readonly IAppSettings _settings;

    public Themer()
    {
        _settings = DI.Resolve<IAppSettings>();
    }

    public ThemeOption GetCurrentTheme()
    {
        return _settings.PrefferedTheme.Value;
    }

    public void SetTheme(ThemeOption theme)
    {
        ThemeHelper.ChangeTheme(theme);
        _settings.PrefferedTheme.Set(theme);
        _settings.Save();
    }
}
