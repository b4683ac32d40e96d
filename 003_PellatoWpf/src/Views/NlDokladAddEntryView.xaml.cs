/*
 * Code-behind for a dialog that adds an entry; the save and cancel handlers both only close the
 * window, so neither click saves anything itself.
 */
using System.Windows;
using System.Windows.Controls;
using Pellato.Wpf.Windows;
using Logic.ViewModels;

namespace Pellato.Wpf.Views
{
    public partial class NlDokladAddEntryView
    {
        public NlDokladAddEntryView(NlDokladAddEntryViewModel model) : base(model, true)
        {
            InitializeComponent();
        }

        private void BtnSave_OnClick(object sender, RoutedEventArgs e)
        {
            Close();
        }

        private void BtnCancel_OnClick(object sender, RoutedEventArgs e)
        {
            Close();
        }
    }
}
