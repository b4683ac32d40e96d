/*
 * An Image that shows a country flag for a LanguageCode. Each change of Code maps the code to a
 * resource key and sets Source to the matching DrawingImage found in the application's resources.
 */
using Logic.HelperModels;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Pellato.Wpf.Controls;
internal class LanguageFlagImage : Image
{
    public LanguageCode? Code { get => (LanguageCode?)GetValue(CodeProperty); set => SetValue(CodeProperty, value); }

    public static readonly DependencyProperty CodeProperty = DependencyProperty.Register(nameof(Code), typeof(LanguageCode?), typeof(LanguageFlagImage), new PropertyMetadata(default, OnCodeChanged));
    /// <summary>
    /// Keys name application resources; for example, EN maps to "graphics_flagGB". Codes missing
    /// from this table bring no new flag.
    /// </summary>
    private readonly Dictionary<LanguageCode, string> flagResources = new Dictionary<LanguageCode, string>()
    {
        { LanguageCode.CZ, "graphics_flagCZ" },
        { LanguageCode.EN, "graphics_flagGB" },
        { LanguageCode.DE, "graphics_flagDE" },
        { LanguageCode.SK, "graphics_flagSK" },
        { LanguageCode.FR, "graphics_flagFR" },
        { LanguageCode.PL, "graphics_flagPL" },
    };

    private static void OnCodeChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
        if (d is LanguageFlagImage image)
        {
            image.LoadFlagImage(image.Code);
        }
    }

    /// <summary>
    /// A null code, an unmapped code, or a resource that is absent or not a DrawingImage each
    /// return without touching Source, so the previously shown flag stays.
    /// </summary>
    private void LoadFlagImage(LanguageCode? code)
    {
        if (code is null)
        {
            return;
        }

        if (!flagResources.TryGetValue(code.Value, out var resourceName))
        {
            return;
        }

        if (Application.Current.TryFindResource(resourceName) is DrawingImage imageSource)
        {
            Source = imageSource;
        }
    }
}
