// Stand-in for MaterialDesignThemes.Wpf.HintAssist: only the Hint attached property this project sets.
using System.Windows;

namespace MaterialDesignThemes.Wpf;

public static class HintAssist
{
    public static readonly DependencyProperty HintProperty = DependencyProperty.RegisterAttached(
        "Hint", typeof(object), typeof(HintAssist), new FrameworkPropertyMetadata(null));

    public static object GetHint(DependencyObject element) => element.GetValue(HintProperty);

    public static void SetHint(DependencyObject element, object value) => element.SetValue(HintProperty, value);
}
