/*
 * A window that binds to a ProtokolyViewModel and only loads its XAML, leaving its behaviour to
 * the model and the base view.
 */
using System.Windows;
using Pellato.Wpf.Windows;
using Logic.HelperModels.Dto;
using Logic.ViewModels;

namespace Pellato.Wpf.Views
{
    /// <summary>
    /// Interaction logic for ProtokolyView.xaml
    /// </summary>
    public partial class ProtokolyView : BaseView<ProtokolyViewModel>
    {
        public ProtokolyView(ProtokolyViewModel model) : base(model)
        {
            InitializeComponent();
        }
    }

}
