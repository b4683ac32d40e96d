/*
 * One constructor binds no view model; the other passes its view model to the base window.
 */
using Pellato.Wpf.Windows;
using Logic.ViewModels;

namespace Pellato.Wpf.Views;

public partial class ChecklistsView
{
   public ChecklistsView()
   {
      InitializeComponent();
   }

   public ChecklistsView(ChecklistsViewModel model)
      : base(model)
   {
      InitializeComponent();
   }
}
