/*
 * Base window that binds a view model as the data context and centers itself on screen. Once
 * content renders, it shrinks oversized minimum sizes to the screen and then initializes the
 * model.
 */
using System;
using System.Windows;
using System.ComponentModel;
using Logic.ViewModels;

namespace Pellato.Wpf.Windows;

public class BaseView<T> : Window
   where T : BaseViewModel
{
   private readonly bool _initializeFromBase;
   private bool _closeConfirmed;
   protected T Model;

   public BaseView()
   {
      WindowStartupLocation = WindowStartupLocation.CenterScreen;
   }

   public BaseView(T model, bool initializeFromBase = true)
      : this()
   {
      Model = model;
      DataContext = model;
      _initializeFromBase = initializeFromBase;
   }

   protected override async void OnContentRendered(EventArgs e)
   {
      base.OnContentRendered(e);

      WindowExtensions.EnsureMinSizeFitsScreen(this);

      if (_initializeFromBase)
         await Model.InitializeAsync();
   }

   protected override async void OnClosing(CancelEventArgs e)
   {
      base.OnClosing(e);

      if (_closeConfirmed)
         return;

      // Closing is cancelled before the first await. Only when BeforeExitAsync returns false does
      // the model clean up; the flag is then set and Close is queued again, which passes straight
      // through.
      e.Cancel = true;

      var cancel = await Model.BeforeExitAsync();

      if (!cancel)
      {
         await Model.CleanupAsync();
         ViewCleanup();
         _closeConfirmed = true;
         Dispatcher.BeginInvoke(new Action(Close));
      }
   }

   protected virtual void ViewCleanup() { }
}
