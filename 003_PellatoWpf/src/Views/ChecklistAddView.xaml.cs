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
      // Closing runs the model's cleanup once (BaseView.OnClosing), which hands the items back to the parent.
      Close();
   }
}
