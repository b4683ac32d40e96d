/*
 * Shows the view model's HTML in TheDarkHtmlViewer. It sets the model as the data context,
 * initializes it after the first render, and forwards printing and cleanup to the viewer.
 */
using System;
using Pellato.Wpf.Windows;
using Logic.ViewModels;
using System.Windows;

namespace Pellato.Wpf.Views;

public partial class BasicHtmlView
{
   public BasicHtmlView(BasicHtmlViewModel model)
   {
      InitializeComponent();

      _viewModel = model;
      DataContext = _viewModel;

      // The model receives the viewer's scroll-saving method as a callback.
      model.SetupSaveScrollPosition(TheDarkHtmlViewer.SaveScrollPositionForNextLoadAsync);
   }

   protected override async void OnContentRendered(EventArgs e)
   {
      base.OnContentRendered(e);

      await _viewModel.InitializeAsync();
   }

   private void ButtonPrint_Click(object sender, RoutedEventArgs e)
   {
      TheDarkHtmlViewer.PrintCommand?.Execute(null);
   }

   protected override void ViewCleanup()
   {
      TheDarkHtmlViewer.Cleanup();
   }
}
