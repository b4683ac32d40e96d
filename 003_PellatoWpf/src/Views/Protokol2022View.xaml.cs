/*
 * Hosts a protocol form and gives ProtokolViewModel delegates that read values from, and write
 * data into, the controls under BaseHolderElement.
 */
using Pellato.Wpf.UiHelpers;
using Pellato.Wpf.Windows;
using Logic.ViewModels;

namespace Pellato.Wpf.Views
{
    /// <summary>
    /// Interaction logic for Protokol2022View.xaml
    /// </summary>
    public partial class Protokol2022View : BaseView<ProtokolViewModel>
    {
        public Protokol2022View(ProtokolViewModel model) : base(model)
        {
            InitializeComponent();
            // The assignments replace any delegates already set on this model instance, so the
            // model talks to the view that was constructed last.
            model.GetUiDataAction = () => ControlLooper.GetValuesFromControls(this.BaseHolderElement);
            model.SetUiDataAction = data => ControlLooper.MapDataToControls(this.BaseHolderElement, data);
        }
    }
}
