using System.Windows;

namespace Pellato.Wpf.Windows;

internal static class WindowExtensions
{
   /// <summary>
   /// Updates window's Min Height and Width to not be larger than the <see cref="SystemParameters"/>'
   /// </summary>
   /// <remarks> This method computes the <c>Height/Width</c> and the <c>MinHeigth/MinWidth</c> in device independent units. </remarks>
   internal static void EnsureMinSizeFitsScreen(this Window window)
   {
      // Sizes are checked against the primary screen only, in device independent units.
      var sysWidth = SystemParameters.FullPrimaryScreenWidth;
      var sysHeight = SystemParameters.FullPrimaryScreenHeight;
      var maximize = false;

      // A minimum larger than the screen is clamped to the screen and the window is maximized.
      if (window.MinHeight > sysHeight)
      {
         window.MinHeight = sysHeight;
         window.Height = sysHeight;
         maximize = true;
      }

      if (window.MinWidth > sysWidth)
      {
         window.MinWidth = sysWidth;
         window.Width = sysWidth;
         maximize = true;
      }

      // An oversized Height or Width also maximizes the window, even with valid minimums.
      if (window.Height > sysHeight)
         maximize = true;

      if (window.Width > sysWidth)
         maximize = true;

      if (maximize)
         window.WindowState = WindowState.Maximized;
   }
}
