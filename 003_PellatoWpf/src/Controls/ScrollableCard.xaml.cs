/*
 * Code-behind only loads the control's markup through InitializeComponent.
 */
using System.Windows.Controls;

namespace Pellato.Wpf.Controls;

public partial class ScrollableCard : UserControl
{
    public ScrollableCard()
    {
        InitializeComponent();
    }
}
