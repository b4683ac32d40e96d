/*
 * A window that binds to a RestoreReportViewModel and only loads its XAML, leaving its behaviour
 * to the model and the base view.
 */
using Pellato.Wpf.Windows;
using Logic.ViewModels;

namespace Pellato.Wpf.Views
{
    /// <summary>
    /// Interaction logic for RestoreReportView.xaml
    /// </summary>
    public partial class RestoreReportView : BaseView<RestoreReportViewModel>
    {
        public RestoreReportView(RestoreReportViewModel model) : base(model)
        {
            InitializeComponent();
        }
    }
}
