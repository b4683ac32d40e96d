/*
 * Code-behind for a window that shows ObalDto items in a tree and in a search result list and
 * loads the chosen item through the model's LoadItemCommand. The model is initialized once: either
 * a caller uses IInitializableView.InitializeModel, or the first render does it, and _initialized
 * keeps the second path from running again. A toggle switches between the tree and the search
 * panel. Closing hands the window to the navigation service and then awaits the model's cleanup.
 */
using System;
using System.ComponentModel;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using Pellato.Wpf.Implementations;
using Pellato.Wpf.Interfaces;
using Pellato.Wpf.Windows;
using DarkHelpers;
using Logic.HelperModels.Dto;
using Logic.ViewModels;
using SkiaSharp.Views.WPF;

namespace Pellato.Wpf.Views
{
    public partial class ObalyVIew : IInitializableView
    {
        /// <summary>
        /// This is set before the model's initialization is awaited, so a render event that arrives
        /// during that await does not start a second initialization.
        /// </summary>
        private bool _initialized;
        private readonly ObalyViewModel _model;
        
        public ObalyVIew(ObalyViewModel model)
        {
            InitializeComponent();

            _model = model;
            DataContext = _model;
        }

        public async Task InitializeModel()
        {
            _initialized = true;
            await _model.InitializeAsync();
        }

        public bool IsSupported()
        {
            return _model.IsSupported();
        }

        /// <summary>
        /// This covers the case where no caller ran InitializeModel before the window was shown.
        /// </summary>
        protected override async void OnContentRendered(EventArgs e)
        {
            base.OnContentRendered(e);

            if (!_initialized)
            {
                await InitializeModel();
            }
        }

        /// <summary>
        /// The base call raises the Closing event before the window is passed to the navigation
        /// service.
        /// </summary>
        protected override async void OnClosing(CancelEventArgs e)
        {
            base.OnClosing(e);
            // Runs before the first await, while the close is still being processed synchronously.
            DesktopNavigationService.PassTheMainWindow<ObalyVIew>(this);
            await _model.CleanupAsync();
        }

        /// <summary>
        /// Only nodes whose IsValue is true load content; selecting any other node is ignored.
        /// </summary>
        private void TreeView_OnSelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            if (e.NewValue is ObalDto { IsValue: true } item)
            {
                _model.LoadItemCommand.TryExecute(item);
            }
        }

        /// <summary>
        /// Marking the request handled stops the tree from scrolling on its own to bring a focused
        /// or selected element into view.
        /// </summary>
        private void TreeView01_OnRequestBringIntoView(object sender, RequestBringIntoViewEventArgs e)
        {
            e.Handled = true;
        }

        /// <summary>
        /// This applies the same rule to each item, so selecting a partly visible node leaves the
        /// scroll position where it is.
        /// </summary>
        private void TreeViewItem_RequestBringIntoView(object sender, RequestBringIntoViewEventArgs e)
        {
            e.Handled = true;
        }

        /// <summary>
        /// The explicit implementation maps the interface's Show onto Window.Show.
        /// </summary>
        void IInitializableView.Show()
        {
            Show();
        }

        /// <summary>
        /// Hidden rather than Collapsed keeps each element's layout space reserved while the other
        /// one is shown.
        /// </summary>
        private void SearchToggle_OnChecked(object sender, RoutedEventArgs e)
        {
            SearchPanel.Visibility = Visibility.Visible;
            TreeView01.Visibility = Visibility.Hidden;
        }

        private void SearchToggle_OnUnchecked(object sender, RoutedEventArgs e)
        {
            SearchPanel.Visibility = Visibility.Hidden;
            TreeView01.Visibility = Visibility.Visible;
        }

        private void MenuItem_Print(object sender, RoutedEventArgs e)
        {
            TheDarkHtmlViewer.PrintCommand.TryExecute(null);
        }

        /// <summary>
        /// The filter goes to the viewer before the load command runs, so it is already set when
        /// the selected item's content loads.
        /// </summary>
        private void SearchResults_OnSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (SearchResultsList.SelectedItem is ObalDto item)
            {
                TheDarkHtmlViewer.SearchOnNextLoadCommand.TryExecute(_model.Searcher.Filter);
                _model.LoadItemCommand.TryExecute(item);
            }
        }

        protected override void ViewCleanup()
        {
            TheDarkHtmlViewer.Cleanup();
        }
    }
}
