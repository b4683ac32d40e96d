// Stand-in for MaterialDesignThemes.Wpf.PackIcon: shows the kind's name as text instead of a glyph.
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace MaterialDesignThemes.Wpf;

public class PackIcon : Control
{
    public static readonly DependencyProperty KindProperty = DependencyProperty.Register(
        nameof(Kind), typeof(PackIconKind), typeof(PackIcon), new FrameworkPropertyMetadata(default(PackIconKind)));

    static PackIcon()
    {
        var text = new FrameworkElementFactory(typeof(TextBlock));
        text.SetBinding(TextBlock.TextProperty, new Binding(nameof(Kind)) { RelativeSource = RelativeSource.TemplatedParent });
        var template = new ControlTemplate(typeof(PackIcon)) { VisualTree = text };
        template.Seal();
        TemplateProperty.OverrideMetadata(typeof(PackIcon), new FrameworkPropertyMetadata(template));
    }

    public PackIconKind Kind
    {
        get => (PackIconKind)GetValue(KindProperty);
        set => SetValue(KindProperty, value);
    }
}
