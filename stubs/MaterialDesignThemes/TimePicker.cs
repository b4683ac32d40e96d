// Stand-in for MaterialDesignThemes.Wpf.TimePicker: a text box that reads and shows SelectedTime as HH:mm.
using System;
using System.Windows;
using System.Windows.Controls;

namespace MaterialDesignThemes.Wpf;

public class TimePicker : Control
{
    private const string TimeFormat = "HH:mm";
    private const string TextBoxPartName = "PART_TextBox";

    public static readonly DependencyProperty SelectedTimeProperty = DependencyProperty.Register(
        nameof(SelectedTime), typeof(DateTime?), typeof(TimePicker),
        new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnSelectedTimeChanged));

    private TextBox? _textBox;

    static TimePicker()
    {
        // The template holds only a text box, unlike the MaterialDesignThemes TimePicker, which
        // also has a button that opens a clock popup for picking the time.
        var textBox = new FrameworkElementFactory(typeof(TextBox), TextBoxPartName);
        var template = new ControlTemplate(typeof(TimePicker)) { VisualTree = textBox };
        template.Seal();
        TemplateProperty.OverrideMetadata(typeof(TimePicker), new FrameworkPropertyMetadata(template));
    }

    public DateTime? SelectedTime
    {
        get => (DateTime?)GetValue(SelectedTimeProperty);
        set => SetValue(SelectedTimeProperty, value);
    }

    public override void OnApplyTemplate()
    {
        base.OnApplyTemplate();
        if (_textBox != null)
            _textBox.LostFocus -= TextBox_LostFocus;

        _textBox = GetTemplateChild(TextBoxPartName) as TextBox;
        if (_textBox != null)
        {
            _textBox.LostFocus += TextBox_LostFocus;
            _textBox.Text = Format(SelectedTime);
        }
    }

    private static void OnSelectedTimeChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
        var picker = (TimePicker)d;
        if (picker._textBox != null)
            picker._textBox.Text = Format(picker.SelectedTime);
    }

    private void TextBox_LostFocus(object sender, RoutedEventArgs e)
    {
        var text = _textBox!.Text.Trim();
        // Unchanged text keeps the full value (seconds included).
        if (text == Format(SelectedTime))
            return;

        if (text.Length == 0)
            SelectedTime = null;
        else if (TimeSpan.TryParse(text, out var time) && time >= TimeSpan.Zero && time < TimeSpan.FromDays(1))
            SelectedTime = (SelectedTime?.Date ?? DateTime.Today).Add(time);
        else
            _textBox.Text = Format(SelectedTime);
    }

    private static string Format(DateTime? time) => time?.ToString(TimeFormat) ?? string.Empty;
}
