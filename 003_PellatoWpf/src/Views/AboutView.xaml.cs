/*
 * Spins the app icon through one full turn with a bounce ease over 2.5 seconds. The spin is
 * started by a click streak machine, which receives every left click on the icon and is given the
 * callback that begins the storyboard.
 */
using Pellato.Wpf.Windows;
using Pellato.Wpf.UiHelpers;
using System.Windows;
using System.Windows.Input;

namespace Pellato.Wpf.Views;

public partial class AboutView
{
   private readonly ClickStreakMachine _clickStreakMachine;
   private readonly System.Windows.Media.Animation.Storyboard _imgAppIconStoryboard;

   public AboutView(Logic.ViewModels.AboutViewModel model)
      : base(model)
   {
      InitializeComponent();

      var spinAnimation = new System.Windows.Media.Animation.DoubleAnimation
      {
         From = 0,
         To = 360,
         Duration = System.TimeSpan.FromMilliseconds(2500),
         AutoReverse = false,
         EasingFunction = new System.Windows.Media.Animation.BounceEase()
      };

      _imgAppIconStoryboard = new System.Windows.Media.Animation.Storyboard();
      // Begin(this) resolves this target name in the window's name scope, so the rotate transform
      // in the XAML must keep this exact name.
      System.Windows.Media.Animation.Storyboard.SetTargetName(spinAnimation, nameof(imgAppIconRotateTransform));
      System.Windows.Media.Animation.Storyboard.SetTargetProperty(spinAnimation,
         new PropertyPath(System.Windows.Media.RotateTransform.AngleProperty));
      _imgAppIconStoryboard.Children.Add(spinAnimation);

      _clickStreakMachine = new ClickStreakMachine(
         5,
         System.TimeSpan.FromMilliseconds(500d),
         () =>
         {
            // From = 0 makes each run start again at 0 degrees.
            _imgAppIconStoryboard.Begin(this);
         });
   }

   private void imgAppIcon_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
   {
      _clickStreakMachine.Click();
   }
}
