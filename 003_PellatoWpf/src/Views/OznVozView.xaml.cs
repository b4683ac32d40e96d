/*
 * Code-behind for a window that exports the model's items in two ways: as a PDF report or as one
 * image copied to the clipboard. The PDF path builds a ReportOznVoz from the items and a converter
 * from SKImage to an image source, then exports it together with a word looked up in the database.
 * The copy path gathers every item's bitmaps and stacks them vertically into one bitmap.
 */
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using Pellato.Wpf.UiHelpers;
using Pellato.Wpf.Windows;
using Data;
using Logic.Features.Drawing;
using Logic.Helpers;
using Logic.ViewModels;
using Logic.Reports;
using SkiaSharp;


namespace Pellato.Wpf.Views
{
    public partial class OznVozView
    {
        public OznVozView(OznVozViewModel model) : base(model, true)
        {
            InitializeComponent();
        }

        private async void btnExportPdf_Click(object sender, RoutedEventArgs e)
        {
            await ExportToPdfAsync();
        }

        /// <summary>
        /// The report receives the conversion method itself rather than images that were converted
        /// beforehand.
        /// </summary>
        private async Task ExportToPdfAsync()
        {
            Pellato.Wpf.Reports.ReportOznVoz report = new Pellato.Wpf.Reports.ReportOznVoz(
                Model.Items,
                ImageUtils.ConvertSKImageToDxImageSource
                );
            
            // The word is looked up by key and section in the model's current language, and its
            // text is passed to the export helper along with the report.
            string machine = DbHelper.GetWord(DbHelper.GetContext(), "SCarMarkingZENRENEX", "main", Model.CurrentLanguage.ToString());
            await ReportUtils.GetPathAndExportToPdfAsync(report, machine);
        }

        private void btnCopy_Click(object sender, RoutedEventArgs e)
        {
            CopyCombinedImagesToClipboard();
        }

        private void CopyCombinedImagesToClipboard()
        {
            // Zkombinování všech obrázků do jednoho SKBitmap
            var bitmaps = Model.Items.SelectMany(a => a.Bitmaps).ToList();
            // The bitmaps are flattened in the order of Model.Items and, within an item, in that
            // item's own order, and reach the combiner in that sequence.
            var bitmap = DI.Resolve<IImageCombiner>().StackVertically(bitmaps);
            
            // Zkopírování SKBitmap do schránky jako BitmapSource
            Clipboard.SetImage(ImageUtils.ConvertSKImageToBitmapSource(bitmap));
        }
    }
}
