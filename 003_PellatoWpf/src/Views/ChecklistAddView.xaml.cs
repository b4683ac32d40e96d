using Pellato.Wpf.Windows;
using DarkHelpers;
using Logic.ViewModels;
using System.Windows;

namespace Pellato.Wpf.Views;

public partial class ChecklistAddView
{
   public ChecklistAddView(ChecklistAddViewModel model)
      : base(model)
   {
      InitializeComponent();
   }

   private void btnAddSelectedMatter_Click(object sender, RoutedEventArgs e)
   {
      var matter = matterSearch.GetSelectedMatter();

      // When nothing is selected in the search control, the items stay unchanged.
      if (matter is null)
         return;

      Model.AddToItemsCommand.TryExecute(matter);
   }

   private void btnCloseSave_Click(object sender, RoutedEventArgs e)
   {
      // The model's cleanup is run here. This handler does not close the window.
      Model.CleanupAsync();
   }
}
