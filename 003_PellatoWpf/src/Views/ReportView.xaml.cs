/*
 * A window that shows a report in a DevExpress document preview, whose export options are trimmed
 * once the preview control has loaded.
 */
using System;
using System.Linq;
using System.Windows;
using Pellato.Wpf.Windows;
using DevExpress.Xpf.Printing;
using DevExpress.XtraPrinting;
using Logic.ViewModels;

namespace Pellato.Wpf.Views
{
    /// <summary>
    /// Interaction logic for ReportView.xaml
    /// </summary>
    public partial class ReportView : BaseView<ReportViewModel>
    {
        public ReportView(ReportViewModel vm) : base(vm)
        {
            InitializeComponent();
        }

        private void documentPreviewControl_Loaded(object sender, RoutedEventArgs e)
        {
            // Every export format except None and Image is collected here. Adding them to
            // HiddenExportFormats leaves Image as the only export format still offered.
            var availableFormats = Enum.GetValues<ExportFormat>()
                .Where(x => x != ExportFormat.None && x != ExportFormat.Image);
            documentPreviewControl.HiddenExportFormats.AddRange(availableFormats);
        }
    }
}
