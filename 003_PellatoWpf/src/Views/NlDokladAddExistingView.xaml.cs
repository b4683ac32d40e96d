/*
 * Code-behind for a dialog built on its view model; the save button's click handler only closes
 * the window.
 */
using System.Windows;
using Pellato.Wpf.Windows;
using Logic.ViewModels;

namespace Pellato.Wpf.Views
{
    public partial class NlDokladAddExistingView
    {
        public NlDokladAddExistingView(NlDokladAddExistingViewModel model) : base(model, true)
        {
            InitializeComponent();
        }

        private void BtnSave_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }
    }
}
