/*
 * A window that binds to a RestoreViewModel and only loads its XAML, leaving its behaviour to the
 * model and the base view.
 */
using Pellato.Wpf.Windows;
using Logic.ViewModels;

namespace Pellato.Wpf.Views
{
    /// <summary>
    /// Interaction logic for RestoreView.xaml
    /// </summary>
    public partial class RestoreView : BaseView<RestoreViewModel>
    {
        public RestoreView(RestoreViewModel model) : base(model)
        {
            InitializeComponent();
        }
    }
}
