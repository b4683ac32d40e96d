/*
 * Passes the activation view model to the base window, loads XAML.
 */
using Pellato.Wpf.Windows;

namespace Pellato.Wpf.Views;

public partial class ActivationView
{
   public ActivationView(Logic.ViewModels.ActivationViewModel model)
      : base(model)
   {
      InitializeComponent();
   }
}
