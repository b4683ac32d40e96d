/*
 * Turns three check boxes (checked, damaged, irrelevant) into one short code and back: 0 for none,
 * 1 for checked, 3 for checked and damaged, 4 for irrelevant. The Checked and Unchecked handlers
 * keep the boxes consistent, then UpdateCheckItemValue writes the code to CheckItemValue, which
 * binds two-way by default and so pushes it to the source. A code arriving from the source goes
 * the other way through CheckItemValuePropertyChanged, which sets the boxes. The shared
 * _updatingInternally flag keeps the two directions from feeding each other.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace Pellato.Wpf.Controls;

public partial class ChecklistItem : UserControl
{
    public static readonly DependencyProperty CheckedTitleProperty =
        DependencyProperty.Register("CheckedTitle", typeof(string), typeof(ChecklistItem), null);

    public string CheckedTitle
    {
        get => (string)GetValue(CheckedTitleProperty);
        set => SetValue(CheckedTitleProperty, value);
    }

    public static readonly DependencyProperty DamagedTitleProperty =
        DependencyProperty.Register("DamagedTitle", typeof(string), typeof(ChecklistItem), null);
    
    public string DamagedTitle
    {
        get => (string)GetValue(DamagedTitleProperty);
        set => SetValue(DamagedTitleProperty, value);
    }

    public static readonly DependencyProperty IrrelevantTitleProperty =
        DependencyProperty.Register("IrrelevantTitle", typeof(string), typeof(ChecklistItem), null);
    
    public string IrrelevantTitle
    {
        get => (string)GetValue(IrrelevantTitleProperty);
        set => SetValue(IrrelevantTitleProperty, value);
    }

    public static readonly DependencyProperty CheckItemValueProperty =
        DependencyProperty.Register
        (
            "CheckItemValue",
            typeof(short),
            typeof(ChecklistItem),
            new FrameworkPropertyMetadata((short)0, (o, e) =>
            {
                ((ChecklistItem)o).CheckItemValuePropertyChanged((short)e.NewValue);
            })
            {
                // With PropertyChanged as the trigger, the bound source gets each new code at once
                // rather than when focus is lost.
                BindsTwoWayByDefault = true,
                DefaultUpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged
            }
        );

    public short CheckItemValue
    {
        get => (short)GetValue(CheckItemValueProperty);
        set => SetValue(CheckItemValueProperty, value);
    }

    /// <summary>
    /// True only while UpdateCheckItemValue is assigning CheckItemValue, so the change callback can
    /// tell the control's own writes from outside ones.
    /// </summary>
    bool _updatingInternally;

    public ChecklistItem()
    {
        InitializeComponent();
    }

    private void cbChecked_Checked(object sender, RoutedEventArgs e)
    {
        if (cbChecked.IsChecked ?? false)
        {
            cbIrrelevant.IsChecked = false;
        }

        UpdateCheckItemValue();
    }

    private void cbDamaged_Checked(object sender, RoutedEventArgs e)
    {
        if (cbDamaged.IsChecked ?? false)
        {
            // Damaged implies checked, so checking damaged forces the checked box on.
            cbChecked.IsChecked = true;
        }

        UpdateCheckItemValue();
    }

    private void cbIrrelevant_Checked(object sender, RoutedEventArgs e)
    {
        if (cbIrrelevant.IsChecked ?? false)
        {
            // Irrelevant excludes both other states, so it clears them before the code is
            // recomputed.
            cbChecked.IsChecked = false;
            cbDamaged.IsChecked = false;
        }

        UpdateCheckItemValue();
    }

    #region Unchecked
    private void cbChecked_Unchecked(object sender, RoutedEventArgs e)
    {
        if (!(cbChecked.IsChecked ?? false))
        {
            // Damaged cannot stand without checked, so unchecking checked also clears damaged.
            cbDamaged.IsChecked = false;
        }

        UpdateCheckItemValue();
    }

    private void cbDamaged_Unchecked(object sender, RoutedEventArgs e)
    {
        UpdateCheckItemValue();
    }

    private void cbIrrelevant_Unchecked(object sender, RoutedEventArgs e)
    {
        UpdateCheckItemValue();
    }
    #endregion

    void UpdateCheckItemValue()
    {
        _updatingInternally = true;

        // Checked takes precedence over irrelevant: if both were set, the code would be 1 or 3. A
        // null IsChecked counts as unchecked.
        if (cbChecked.IsChecked ?? false)
        {
            if (cbDamaged.IsChecked ?? false)
            {
                CheckItemValue = 3;
            }
            else
            {
                CheckItemValue = 1;
            }
        }
        else if (cbIrrelevant.IsChecked ?? false)
        {
            CheckItemValue = 4;
        }
        else
        {
            CheckItemValue = 0;
        }

        _updatingInternally = false;
    }

    void CheckItemValuePropertyChanged(int value)
    {
        // Skips writes made by UpdateCheckItemValue, because the boxes already match them. Setting
        // the boxes below may itself run the handlers, and the writes those handlers make also
        // stop here.
        if (_updatingInternally)
        {
            return;
        }

        // Value has been changed from code (DataBase, Generator)
        switch (value)
        {
            case 1:
                cbChecked.IsChecked = true;
                cbDamaged.IsChecked = false;
                cbIrrelevant.IsChecked = false;
                break;
            case 3:
                cbChecked.IsChecked = true;
                cbDamaged.IsChecked = true;
                cbIrrelevant.IsChecked = false;
                break;
            case 4:
                cbChecked.IsChecked = false;
                cbDamaged.IsChecked = false;
                cbIrrelevant.IsChecked = true;
                break;

            // Any code other than 1, 3 or 4, such as 2, clears all three boxes.
            default:
                cbChecked.IsChecked = false;
                cbDamaged.IsChecked = false;
                cbIrrelevant.IsChecked = false;
                break;
        }
    }
}
