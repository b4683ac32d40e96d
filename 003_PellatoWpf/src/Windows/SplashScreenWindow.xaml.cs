using System;
using System.Windows;
using System.Windows.Controls;

namespace Pellato.Wpf.Windows;

public partial class SplashScreenWindow : Window
{
   private readonly Action _cancelAction;

   private const string _dots = "...";

   public Progress<string> Progress { get; set; }

   public Progress<string> SubProgress { get; set; }

   public SplashScreenWindow(string productName, string version, string copyright, Action cancelAction)
   {
      InitializeComponent();

      Title = productName;
      ProductName.Text = productName;
      Version.Text = "v" + version;
      Copyright.Text = copyright;
      _cancelAction = cancelAction;
      TxtProgress.Text = _dots;
      TxtSubProgress.Text = _dots;
      // Progress<T> posts reports to the synchronization context captured here, so callers on
      // worker threads still update the window's texts.
      Progress = new Progress<string>(UpdateProgress);
      SubProgress = new Progress<string>(UpdateSubProgress);
   }

   private void ButtonCancel_Clicked(object sender, EventArgs e)
   {
      _cancelAction?.Invoke();
   }

   /// <summary>
   /// A null or empty report restores the dots placeholder.
   /// </summary>
   private void UpdateProgress(string progress) => TxtProgress.Dispatcher?.Invoke(() => TxtProgress.Text = string.IsNullOrEmpty(progress) ? _dots : progress);

   private void UpdateSubProgress(string progress) => TxtSubProgress.Dispatcher?.Invoke(() => TxtSubProgress.Text = string.IsNullOrEmpty(progress) ? _dots : progress);
}
