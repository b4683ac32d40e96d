using DevExpress.XtraPrinting;
using DevExpress.XtraPrinting.Drawing;
using DevExpress.XtraReports.UI;
using Logic.Features.Drawing;
using Logic.Helpers;
using Logic.HelperModels.Dto;
using SkiaSharp;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;

namespace Pellato.Wpf.Reports {
    public class ReportOznVoz : XtraReport {

        private IContainer components;
        private DetailBand Detail;
        private TopMarginBand TopMargin;
        private BottomMarginBand BottomMargin;
        private XRPictureBox imgOznVoz;

        public ReportOznVoz(List<OznVozDto> items, Func<SKImage, DevExpress.XtraPrinting.Drawing.ImageSource> converter) {
            InitializeComponent();
            CombineAndLoadImages(items, converter);
        }

        private void CombineAndLoadImages(List<OznVozDto> items, Func<SKImage, DevExpress.XtraPrinting.Drawing.ImageSource> converter) {
            var bmps = items.SelectMany(a => a.Bitmaps).ToList();

            var img = DI.Resolve<IImageCombiner>().StackVertically(bmps);

            var src = converter(img);

            imgOznVoz.ImageSource = src;
        }

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }

            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            Detail = new DetailBand();
            imgOznVoz = new XRPictureBox();
            TopMargin = new TopMarginBand();
            BottomMargin = new BottomMarginBand();

            ((ISupportInitialize)this).BeginInit();

            Detail.Controls.AddRange(new DevExpress.XtraReports.UI.XRControl[] { imgOznVoz });
            Detail.HeightF = 200F;
            Detail.Name = "Detail";
            Detail.Padding = new PaddingInfo(0, 0, 0, 0, 100F);
            Detail.TextAlignment = TextAlignment.MiddleLeft;

            imgOznVoz.LocationFloat = new DevExpress.Utils.PointFloat(0F, 0F);
            imgOznVoz.Name = "imgOznVoz";
            imgOznVoz.SizeF = new SizeF(650F, 200F);
            imgOznVoz.Sizing = ImageSizeMode.StretchImage;

            TopMargin.HeightF = 50F;
            TopMargin.Name = "TopMargin";
            TopMargin.Padding = new PaddingInfo(0, 0, 0, 0, 100F);
            TopMargin.TextAlignment = TextAlignment.TopLeft;

            BottomMargin.HeightF = 50F;
            BottomMargin.Name = "BottomMargin";
            BottomMargin.Padding = new PaddingInfo(0, 0, 0, 0, 100F);
            BottomMargin.TextAlignment = TextAlignment.TopLeft;

            Bands.AddRange(new Band[] { Detail, TopMargin, BottomMargin });
            Landscape = true;
            Margins = new System.Drawing.Printing.Margins(50, 50, 50, 50);
            PageHeight = 827;
            PageWidth = 1169;
            PaperKind = System.Drawing.Printing.PaperKind.A4;
            Version = "21.2";

            ((ISupportInitialize)this).EndInit();
        }
    }
}
