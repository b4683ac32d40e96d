/*
 * Passes its view model to the base window and loads its markup.
 */
using Pellato.Wpf.Windows;

namespace Pellato.Wpf.Views;

public partial class AccidentReportsView
{
   public AccidentReportsView(Logic.ViewModels.AccidentReportsViewModel model)
      : base(model)
   {
      InitializeComponent();
   }
}
