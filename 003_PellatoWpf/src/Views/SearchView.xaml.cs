/*
 * Search window built on BaseView. Once its content has rendered, it moves keyboard focus into the
 * basic search text field of matterSearch.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Pellato.Wpf.Controls;
using Pellato.Wpf.Windows;
using Logic.ViewModels;

namespace Pellato.Wpf.Views
{
    /// <summary>
    /// Interaction logic for SearchView.xaml
    /// </summary>
    public partial class SearchView : BaseView<SearchViewModel>
    {
        public SearchView(SearchViewModel model)
            : base(model)
        {
            InitializeComponent();
        }

        protected override void OnContentRendered(EventArgs e)
        {
            base.OnContentRendered(e);

            matterSearch.FocusOnBasicSearchTextField();
        }
    }
}
