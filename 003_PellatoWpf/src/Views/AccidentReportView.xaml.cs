/*
 * Hands its view model to the base window, then loads the XAML.
 */
using Pellato.Wpf.Windows;

namespace Pellato.Wpf.Views;

public partial class AccidentReportView
{
   public AccidentReportView(Logic.ViewModels.AccidentReportViewModel model)
      : base(model)
   {
      InitializeComponent();
   }
}
