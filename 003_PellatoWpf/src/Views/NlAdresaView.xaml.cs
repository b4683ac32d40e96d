/*
 * Code-behind for a dialog whose view model goes to the base window class; its cancel button only
 * closes the window.
 */
using System.Windows;
using System.Windows.Controls;
using Pellato.Wpf.Windows;
using Data.Models;
using Logic.ViewModels;

namespace Pellato.Wpf.Views
{
    public partial class NlAdresaView
    {
        public NlAdresaView(NlAdresaViewModel model) : base(model, true)
        {
            InitializeComponent();
        }

        private void BtnCancel_OnClick(object sender, RoutedEventArgs e)
        {
            Close();
        }
    }
}
