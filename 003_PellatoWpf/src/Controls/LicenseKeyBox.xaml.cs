/*
 * Input for a license key made of eight four-character groups, with one TextBox per group. Typing
 * a full group moves focus to the next box, and pasting a complete key, with or without dashes,
 * fills all eight boxes at once. After each change the groups are joined with dashes and matched
 * against the key pattern, which sets IsValidated, ResultKey and the text color. The _isBusy flag
 * spans bulk updates, so the TextChanged handlers fired by each programmatic assignment don't
 * validate or refocus midway.
 */
using DarkHelpers.Commands;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace Pellato.Wpf.Controls;
/// <summary>
/// Interaction logic for LicenseKeyBox.xaml
/// </summary>
public partial class LicenseKeyBox : UserControl
{
    private List<TextBox> _allTextBoxes;
    /// <summary>
    /// True while Clear or TryImportKey assigns box texts. FieldChanged returns early while it is
    /// set, so a single validation runs after all boxes change.
    /// </summary>
    private bool _isBusy;

    public bool IsValidated { get => (bool)GetValue(IsValidatedProperty); set => SetValue(IsValidatedProperty, value); }
    /// <summary>
    /// Holds the dashed key only while it is valid; otherwise it is null.
    /// </summary>
    public string ResultKey { get => (string)GetValue(ResultKeyProperty); set => SetValue(ResultKeyProperty, value); }
    public SolidColorBrush ValidColor { get => (SolidColorBrush)GetValue(ValidColorProperty); set => SetValue(ValidColorProperty, value); }
    public SolidColorBrush ErrorColor { get => (SolidColorBrush)GetValue(ErrorColorProperty); set => SetValue(ErrorColorProperty, value); }
    /// <summary>
    /// A plain CLR property set once in the constructor, not a dependency property.
    /// </summary>
    public ICommand ClearCommand { get; set; }

    public static readonly DependencyProperty IsValidatedProperty = DependencyProperty.Register(nameof(IsValidated), typeof(bool), typeof(LicenseKeyBox), typeMetadata: new FrameworkPropertyMetadata(false));
    public static readonly DependencyProperty ResultKeyProperty = DependencyProperty.Register(nameof(ResultKey), typeof(string), typeof(LicenseKeyBox), typeMetadata: new FrameworkPropertyMetadata(null));
    public static readonly DependencyProperty ValidColorProperty = DependencyProperty.Register(nameof(ValidColor), typeof(SolidColorBrush), typeof(LicenseKeyBox), typeMetadata: new FrameworkPropertyMetadata(null));
    public static readonly DependencyProperty ErrorColorProperty = DependencyProperty.Register(nameof(ErrorColor), typeof(SolidColorBrush), typeof(LicenseKeyBox), typeMetadata: new FrameworkPropertyMetadata(null));


    /// <summary>
    /// Matches eight dash-separated groups of exactly four word characters (letters, digits or
    /// underscore). Exceeding the 300 ms timeout raises RegexMatchTimeoutException.
    /// </summary>
    private static readonly Regex _licenseKeyRegex1 = new Regex(@"^(?<1>\w{4})-(?<2>\w{4})-(?<3>\w{4})-(?<4>\w{4})-(?<5>\w{4})-(?<6>\w{4})-(?<7>\w{4})-(?<8>\w{4})$", RegexOptions.Singleline | RegexOptions.Compiled, System.TimeSpan.FromMilliseconds(300));
    /// <summary>
    /// The same eight groups with no separators, which accepts a 32-character pasted key.
    /// </summary>
    private static readonly Regex _licenseKeyRegex2 = new Regex(@"^(?<1>\w{4})(?<2>\w{4})(?<3>\w{4})(?<4>\w{4})(?<5>\w{4})(?<6>\w{4})(?<7>\w{4})(?<8>\w{4})$", RegexOptions.Singleline | RegexOptions.Compiled, System.TimeSpan.FromMilliseconds(300));

    public LicenseKeyBox()
    {
        InitializeComponent();

        // Built after InitializeComponent, which is what assigns the txt1 to txt8 fields.
        _allTextBoxes = new List<TextBox>() { txt1, txt2, txt3, txt4, txt5, txt6, txt7, txt8 };
        AddPasteHandlers(_allTextBoxes);

        ClearCommand = new DarkCommand(Clear, CanClear);
    }

    private void AddPasteHandlers(List<TextBox> textBoxes)
    {
        foreach (var textBox in textBoxes)
        {
            DataObject.AddPastingHandler(textBox, OnPaste);
        }
    }

    #region EVENT HANDLERS

    private void txt1_TextChanged(object sender, TextChangedEventArgs e)
    {
        FieldChanged(txt1, txt2);
    }

    private void txt2_TextChanged(object sender, TextChangedEventArgs e)
    {
        FieldChanged(txt2, txt3);
    }

    private void txt3_TextChanged(object sender, TextChangedEventArgs e)
    {
        FieldChanged(txt3, txt4);
    }

    private void txt4_TextChanged(object sender, TextChangedEventArgs e)
    {
        FieldChanged(txt4, txt5);
    }

    private void txt5_TextChanged(object sender, TextChangedEventArgs e)
    {
        FieldChanged(txt5, txt6);
    }

    private void txt6_TextChanged(object sender, TextChangedEventArgs e)
    {
        FieldChanged(txt6, txt7);
    }

    private void txt7_TextChanged(object sender, TextChangedEventArgs e)
    {
        FieldChanged(txt7, txt8);
    }

    private void txt8_TextChanged(object sender, TextChangedEventArgs e)
    {
        // The last box has no successor, so only validation runs.
        FieldChanged(txt8);
    }

    private void OnPaste(object sender, DataObjectPastingEventArgs e)
    {
        if (!e.SourceDataObject.GetDataPresent(DataFormats.UnicodeText, true))
        {
            return;
        }

        string? text = e.SourceDataObject.GetData(DataFormats.UnicodeText) as string;
        // Text that doesn't form a complete key leaves the boxes unchanged here.
        TryImportKey(text);
    }

    private void TryImportKey(string? key)
    {
        if (string.IsNullOrEmpty(key))
        {
            return;
        }

        // For example, "AAAA-BBBB-CCCC-DDDD-EEEE-FFFF-GGGG-HHHH", or the same text without dashes,
        // puts "AAAA" in txt1 and "HHHH" in txt8.
        var match = MatchLicenseKey(key);
        if (!match.Success)
        {
            return;
        }

        if (_isBusy)
        {
            return;
        }
        _isBusy = true;

        txt1.Text = match.Groups["1"].Value;
        txt2.Text = match.Groups["2"].Value;
        txt3.Text = match.Groups["3"].Value;
        txt4.Text = match.Groups["4"].Value;
        txt5.Text = match.Groups["5"].Value;
        txt6.Text = match.Groups["6"].Value;
        txt7.Text = match.Groups["7"].Value;
        txt8.Text = match.Groups["8"].Value;

        UpdateValidated();

        _isBusy = false;
    }

    /// <summary>
    /// Tries the dashed form first and falls back to the undashed one. A failed Match from the
    /// second pattern is returned as is.
    /// </summary>
    private static Match MatchLicenseKey(string key)
    {
        var match = _licenseKeyRegex1.Match(key);
        if (match.Success)
        {
            return match;
        }

        return _licenseKeyRegex2.Match(key);
    }

    private void FieldChanged(TextBox current, TextBox next = null)
    {
        if (_isBusy)
        {
            return;
        }

        UpdateValidated();
        UpdateCanClear();

        if (current == null)
        {
            return;
        }

        if (next == null)
        {
            return;
        }

        // Focus advances only once the box holds at least four characters: "ABC" stays, while
        // "ABCD" moves on.
        if (ShouldMoveOn(current.Text))
        {
            next.Focus();
        }
    }

    #endregion

    private string? GenerateKeyString()
    {
        // Always produces the dashed form, so validation uses the first pattern. An empty box
        // yields "--" and a five-character box breaks its group, so both fail.
        return $"{txt1.Text}-{txt2.Text}-{txt3.Text}-{txt4.Text}-{txt5.Text}-{txt6.Text}-{txt7.Text}-{txt8.Text}";
    }
    private void UpdateValidated()
    {
        string key = GenerateKeyString();
        var match = MatchLicenseKey(key);
        IsValidated = match.Success;
        ResultKey = match.Success ? key : null;
        var colorBrush = match.Success ? ValidColor : ErrorColor;
        ColorTextBoxes(colorBrush);
    }

    private void ColorTextBoxes(SolidColorBrush brush)
    {
        // A null brush leaves the current colors unchanged.
        if (brush == null)
        {
            return;
        }

        foreach (var textBox in _allTextBoxes)
        {
            textBox.Foreground = brush;
        }
    }

    private bool ShouldMoveOn(string text)
    {
        if (string.IsNullOrEmpty(text))
        {
            return false;
        }

        if (text.Length < 4)
        {
            return false;
        }

        return true;
    }

    #region COMMANDS

    private void Clear()
    {
        if (_isBusy)
        {
            return;
        }
        _isBusy = true;

        foreach (var txt in _allTextBoxes)
        {
            // Each assignment raises TextChanged, which _isBusy suppresses. The validation that
            // follows then marks the now-empty key invalid with ErrorColor.
            txt.Text = null;
        }

        UpdateValidated();
        UpdateCanClear();

        _isBusy = false;
    }
    private bool CanClear()
    {
        // Enabled while any box holds text.
        return _allTextBoxes.Any(a => !string.IsNullOrEmpty(a.Text));
    }

    private void UpdateCanClear()
    {
        // Only a DarkCommand can be told to requery, which prompts bound controls to re-check
        // CanClear.
        if (ClearCommand is DarkCommand dark)
        {
            dark.RaiseCanExecuteChanged();
        }
    }

    #endregion
}
