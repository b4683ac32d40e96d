/*
 * Applies a ThemeOption and reports which theme is currently in use.
 */
using Logic.HelperModels;

namespace Logic.Services.Abstractions;

public interface IThemer
{
    void SetTheme(ThemeOption theme);
    ThemeOption GetCurrentTheme();
}
