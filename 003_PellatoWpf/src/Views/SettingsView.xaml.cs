/*
 * Settings window that loads its XAML and passes its view model to BaseView.
 */
using System.Windows;
using System.Windows.Controls;
using Pellato.Wpf.Windows;
using Logic.ViewModels;

namespace Pellato.Wpf.Views
{
	public partial class SettingsView: BaseView<SettingsViewModel>
	{
		public SettingsView(SettingsViewModel model)
            : base(model)
        {
			InitializeComponent();
		}
	}
}
