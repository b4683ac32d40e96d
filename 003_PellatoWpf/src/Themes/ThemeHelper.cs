/*
 * Switches the WPF application between a dark and a light resource dictionary and sets the HTML
 * templating and the HTML viewer to match. ChangeTheme first moves itself onto the UI thread.
 * IsDark then turns the requested option into a dark/light flag, reading the current user's
 * Windows personalization setting when the system default is requested. ChangeTheme then replaces
 * the nested dictionaries of the application's first merged dictionary. A failure while reading
 * the registry is logged and treated as light.
 */
using DarkHtmlViewer;
using ExhaustiveMatching;
using Logic.Helpers;
using Logic.HelperModels;
using Microsoft.Extensions.Logging;
using Microsoft.Win32;
using RuntimeTemplater;

namespace Pellato.Wpf.Themes;

/// <summary>
/// Helper class for managing application theme.
/// </summary>
public static class ThemeHelper
{
    private const string _systemThemeSectionKey
        = @"Software\Microsoft\Windows\CurrentVersion\Themes\Personalize";
    private const string _systemThemeValueKey = @"AppsUseLightTheme";

    /// <summary>
    /// Changes the current theme.
    /// </summary>
    /// <param name="theme">Desired theme.</param>
    public static void ChangeTheme(ThemeOption theme)
    {
        // Application resources belong to the UI thread, so a call from a worker thread is passed there.
        var dispatcher = System.Windows.Application.Current.Dispatcher;
        if (!dispatcher.CheckAccess())
        {
            dispatcher.Invoke(() => ChangeTheme(theme));
            return;
        }

        // The theme is swapped inside the first merged dictionary; if the application has none,
        // nothing changes, including the template and viewer settings.
        var resources = System.Windows.Application.Current.Resources.MergedDictionaries.FirstOrDefault();
        if (resources == null)
        {
            return;
        }
        
        bool isDark = IsDark(theme);

        // Clearing before adding leaves exactly one theme dictionary nested here, and also drops
        // any other dictionaries nested at this level.
        resources.MergedDictionaries.Clear();
        var newDictionary = new System.Windows.ResourceDictionary();
        string source = isDark
                        ? "Themes/Dark.xaml"
                        : "Themes/Light.xaml";
        newDictionary.Source = new Uri(source, UriKind.Relative);
        resources.MergedDictionaries.Add(newDictionary);

        // Templates and viewer follow the same flag; dark mode uses an RGB 25,25,25 background for
        // the viewer.
        TemplateSettings.SetDarkMode(isDark);
        HtmlViewer.ConfigureDefaultBackgroundColor(
            isDark
            ? System.Drawing.Color.FromArgb(25, 25, 25)
            : System.Drawing.Color.White);
    }

    /// <summary>
    /// An option outside the three known values throws through ExhaustiveMatch.Failed instead of
    /// picking a theme.
    /// </summary>
    private static bool IsDark(ThemeOption theme) =>
        theme switch
        {
            ThemeOption.SystemDefault => IsSystemUsingDarkMode(),
            ThemeOption.Light => false,
            ThemeOption.Dark => true,
            _ => throw ExhaustiveMatch.Failed(theme)
        };

    /// <summary>
    /// Retrieves whether the system is using dark mode.
    /// </summary>
    private static bool IsSystemUsingDarkMode()
    {
        try
        {
            using var key = Registry.CurrentUser.OpenSubKey(_systemThemeSectionKey);
            // A missing key or value is read as light.
            if (key == null)
            {
                return false;
            }

            var value = key.GetValue(_systemThemeValueKey);
            if (value == null)
            {
                return false;
            }

            // For example, 0 returns true (dark) and 1 returns false (light); a value stored as
            // any non-int type counts as light.
            if (value is int intValue)
            {
                // Value 0 indicates dark mode
                return intValue == 0;
            }
            else
            {
                return false;
            }
        }
        catch (Exception ex)
        {
            // The exception is logged, and the caller gets light instead of a failure.
            Logic.Helpers.DI.GetLogger(typeof(ThemeHelper)).LogError(ex, "Failed to retreive system theme");
            return false;
        }
    }
}
