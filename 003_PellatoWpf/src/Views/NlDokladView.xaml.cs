/*
 * Code-behind that passes its view model to the base window class and loads its XAML.
 */
using Pellato.Wpf.Windows;
using Logic.ViewModels;

namespace Pellato.Wpf.Views
{
    public partial class NlDokladView
    {
        public NlDokladView(NlDokladViewModel model) : base(model, true)
        {
            InitializeComponent();
        }
    }
}
