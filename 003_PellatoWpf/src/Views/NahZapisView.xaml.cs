/*
 * Code-behind for a window that loads its view model once the content has rendered, shows an HTML
 * viewer and lets a button print it.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Pellato.Wpf.Windows;
using Logic.ViewModels;

namespace Pellato.Wpf.Views
{
    public partial class NahZapisView
    {
        public NahZapisView(NahZapisViewModel model)
        {
            InitializeComponent();
            _viewModel = model;
            DataContext = _viewModel;
        }
        
        /// <summary>
        /// The model loads only after the window's first render, so the window appears before its
        /// data arrives.
        /// </summary>
        protected override async void OnContentRendered(EventArgs e)
        {
            base.OnContentRendered(e);
            await _viewModel.InitializeAsync();
        }

        private void ButtonPrint_Click(object sender, RoutedEventArgs e)
        {
            // Because of the null-conditional call, a click does nothing while the viewer has no
            // print command.
            TheDarkHtmlViewer.PrintCommand?.Execute(null);
        }
        
        protected override void ViewCleanup()
        {
            TheDarkHtmlViewer.Cleanup();
        }
    }
}
