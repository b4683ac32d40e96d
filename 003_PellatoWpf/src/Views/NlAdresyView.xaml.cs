/*
 * Code-behind for a window listing NlAdresy rows in a data grid, where double-clicking a row
 * passes it to the model's edit command.
 */
using System.Windows.Controls;
using System.Windows.Input;
using Pellato.Wpf.Windows;
using Data.Models;
using DarkHelpers;
using Logic.ViewModels;

namespace Pellato.Wpf.Views
{
    public partial class NlAdresyView
    {
        public NlAdresyView(NlAdresyViewModel model) : base(model, true)
        {
            InitializeComponent();
        }

        private void ThisDataGrid_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            // With no row selected, SelectedItem is null, the pattern match fails and no command
            // runs.
            if (ThisDataGrid.SelectedItem is NlAdresy item)
            {
                Model.EditAddressCommand.TryExecute(item);
            }
        }
    }
}
