/*
 * Hosts a protocol form and gives its ProtokolViewModel two delegates. One reads values from the
 * controls under BaseHolderElement, and the other writes data back into them.
 */
using Pellato.Wpf.UiHelpers;
using Pellato.Wpf.Windows;
using Logic.ViewModels;

namespace Pellato.Wpf.Views
{
    /// <summary>
    /// Interaction logic for Protokol2012View.xaml
    /// </summary>
    public partial class Protokol2012View : BaseView<ProtokolViewModel>
    {
        public Protokol2012View(ProtokolViewModel model) : base(model) 
        {
            InitializeComponent();
            // Each lambda reads BaseHolderElement when it is called, so the delegates always act
            // on this view's current form.
            model.GetUiDataAction = () => ControlLooper.GetValuesFromControls(this.BaseHolderElement);
            model.SetUiDataAction = data => ControlLooper.MapDataToControls(this.BaseHolderElement, data);
        }
    }
}
