// Stand-in for DevExpress.XtraReports.ReportInitializer (DevExpress reporting package): only the members this project calls.
using System.Collections.Generic;
using DevExpress.XtraReports.UI;

namespace DevExpress.XtraReports;

/// <summary>
/// No layout files exist, so each named control is created on first use and kept in the report:
/// bands go into the report's bands (a detail band handed out right after a detail report band
/// into that detail report, which prints it once per row), any other control into the band handed
/// out last (or the report's first band), so the exports see its text.
/// </summary>
public class ReportInitializer
{
    private readonly XtraReport _report;
    private readonly Dictionary<string, XRControl> _controls = new();
    private Band? _lastBand;

    public ReportInitializer(XtraReport report, string repxResourceName)
    {
        _report = report;
    }

    public T GetControl<T>(string name) where T : XRControl, new()
    {
        if (_controls.TryGetValue(name, out var existing) && existing is T found)
            return found;

        var control = new T { Name = name };
        _controls[name] = control;

        if (control is Band band)
        {
            if (band is DetailBand && _lastBand is DetailReportBand detailReport)
                detailReport.Bands.Add(band);
            else
                _report.Bands.Add(band);
            _lastBand = band;
        }
        else
        {
            if (_lastBand == null)
            {
                _lastBand = new DetailBand { Name = "Detail" };
                _report.Bands.Add(_lastBand);
            }
            _lastBand.Controls.Add(control);
        }

        return control;
    }
}
