/*
 * Window around a save-file control. The constructor presets the file name, the optional start
 * directory and the filters. When a file is chosen, its full path is handed to the async callback
 * and the window closes. Cancel closes the window without calling the callback.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using MaterialDesignExtensions.Controls;
using MaterialDesignExtensions.Converters;

namespace Pellato.Wpf.Views
{
    public partial class SaveFileView : Window
    {
        private readonly Func<string, Task> _callback;
        public string Filename { get; set; }

        public SaveFileView(string fileFilters, string fileName, string directory, Func<string, Task> callback)
        {
            InitializeComponent();
            // Bindings resolve against this window's own properties.
            DataContext = this;
            _callback = callback;

            Filename = fileName;

            // Checking if an optional 'directory' parameter has been passed and if it's not null or empty, use it
            if (!string.IsNullOrEmpty(directory))
            {
                TheSaveFileControl.CurrentDirectory = directory;
            }

            SetFiltersFromString(fileFilters);
        }

        private void SaveFileControl_Cancel(object sender, RoutedEventArgs e)
        {
            Close();
        }

        private async void SaveFileControl_FileSelected(object sender, RoutedEventArgs e)
        {
            if (e is FileSelectedEventArgs fileSelected)
            {
                // Disabling blocks further input while the callback runs; the window closes only
                // after the callback's task completes.
                IsEnabled = false;
                
                await _callback.Invoke(fileSelected.FileInfo.FullName);

                Close();
            }
        }

        private void SetFiltersFromString(string filters)
        {
            var filterConverter = new FileFiltersTypeConverter();

            var filtersConverted = filterConverter.ConvertFrom(filters);

            // If the converter does not return a List of IFileFilter, the cast sets Filters to
            // null.
            TheSaveFileControl.Filters = filtersConverted as System.Collections.Generic.List<MaterialDesignExtensions.Model.IFileFilter>;
        }
    }
}
