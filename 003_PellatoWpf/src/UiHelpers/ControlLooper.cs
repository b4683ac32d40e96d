using System.Collections.Generic;
using System.Windows.Controls;
using System.Windows.Media;

namespace Pellato.Wpf.UiHelpers;

/// <summary>
/// Operations for handling control elements in a window
/// </summary>
public static class ControlLooper
{
    /// <summary>
    /// Matched by exact type, so a control derived from one of these is not read.
    /// </summary>
    private static List<Type> _supportedTypes = new()
    {
        typeof(TextBox),
        typeof(RadioButton),
        typeof(CheckBox),
        typeof(DatePicker),
        typeof(MaterialDesignThemes.Wpf.TimePicker),
    };

    /// <summary>
    /// Tries to get values from supported controls in a given window. Source control must have a Tag field filled in with the key, e.g. url=...
    /// </summary>
    public static Dictionary<string, string>? GetValuesFromControls(Visual parentElement)
    {
        // Always returns a dictionary, empty when no tagged supported control is found.
        return GetValuesFromControlsRecursively(parentElement, new Dictionary<string, string>());
    }

    private static Dictionary<string, string>? GetValuesFromControlsRecursively(
        Visual? myVisual, Dictionary<string, string> result)
    {
        // Depth-first walk of the whole visual tree, including children of matched controls.
        for (int i = 0; i < VisualTreeHelper.GetChildrenCount(myVisual); i++)
        {
            // Retreive child visual at specified index value.
            Visual childVisual = (Visual)VisualTreeHelper.GetChild(myVisual, i);

            // Do processing of the child visual object.
            if (childVisual is Control control)
            {
                if (!string.IsNullOrEmpty(control.Tag?.ToString()))
                {
                    if (_supportedTypes.Contains(control.GetType()))
                    {
                        string? value = GetControlValue(control);
                        // TryAdd keeps the first control found for a tag; later duplicates are
                        // ignored.
                        result.TryAdd(control.Tag?.ToString(), value);
                    }
                }
            }

            GetValuesFromControlsRecursively(childVisual, result);
        }
        return result;
    }

    /// <summary>
    /// Tries to map provided values to supported controls in a given window. Source control Tag must match the key, e.g. url=...
    /// </summary>
    public static void MapDataToControls(Visual baseElement, Dictionary<string, string> data)
    {
        // Every descendant whose Tag matches a key is set, including several controls with the
        // same tag.
        for (int i = 0; i < VisualTreeHelper.GetChildrenCount(baseElement); i++)
        {
            // Retreive child visual at specified index value.
            Visual childVisual = (Visual)VisualTreeHelper.GetChild(baseElement, i);

            // Do processing of the child visual object. 
            if (childVisual is Control control &&
                !string.IsNullOrEmpty(control.Tag?.ToString()) &&
                data.TryGetValue(control.Tag?.ToString(), out var value))
            {   
                // Unlike reading, the type switch here also accepts derived controls; other types
                // are left unchanged.
                SetControlValue(control, value);
            }

            MapDataToControls(childVisual, data);
        }
    }

    private static void SetControlValue(Control control, string value)
    {
        switch (control)
        {
            case TextBox textBox:
                textBox.Text = value;
                break;
            case RadioButton radioButton:
                // Only "1" checks; any other value, including empty, unchecks.
                radioButton.IsChecked = (value == "1");
                break;
            case CheckBox checkBox:
                checkBox.IsChecked = (value == "1");
                break;
            case DatePicker datePicker:
                // Format matches GetControlValue, e.g. "05.03.2024"; an unparseable value clears
                // the date.
                if(DateTime.TryParseExact(value, "dd.MM.yyyy", null, System.Globalization.DateTimeStyles.None, out DateTime dateTime))
                {
                    datePicker.SelectedDate = dateTime;
                }
                else
                {
                    datePicker.SelectedDate = null;
                }
                break;
            case MaterialDesignThemes.Wpf.TimePicker timePicker:
                // Format matches GetControlValue, e.g. "14:30:00"; an unparseable value clears the
                // time.
                if (DateTime.TryParseExact(value, "HH:mm:ss", null, System.Globalization.DateTimeStyles.None, out DateTime dateTime2))
                {
                    timePicker.SelectedTime = dateTime2;
                }
                else
                {
                    timePicker.SelectedTime = null;
                }
                break;
            default:
                break;
        }
    }

    private static string? GetControlValue(Control control)
    {
        switch (control)
        {
            case TextBox textBox:
                return textBox.Text;
            case RadioButton radioButton:
                // Checked state is stored as "1" or "0"; an indeterminate box counts as "0".
                return (radioButton.IsChecked == true) ? "1" : "0";
            case CheckBox checkBox:
                return (checkBox.IsChecked == true) ? "1" : "0";
            case DatePicker datePicker:
                // Null when no date is selected, so the key is stored with a null value.
                return datePicker.SelectedDate?.ToString("dd.MM.yyyy");
            case MaterialDesignThemes.Wpf.TimePicker timePicker:
                return timePicker.SelectedTime?.ToString("HH:mm:ss");
            default:
                return null;
        }
    }
}
