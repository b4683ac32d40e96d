/*
 * Picks the protocol report for a version key: "2012" gets ReportProtokol2012, while every other
 * key, including "PCR1", "SOD1" and unknown ones, gets ReportProtokol2022, built from the same
 * prot, data and lang.
 */
using CommunityToolkit.Mvvm.Input;
using Data.Models;
using DevExpress.XtraReports.UI;
using Logic.Features.Settings;
using Logic.HelperModels;
using Logic.Reports;
using System.Diagnostics.CodeAnalysis;

namespace Logic.ViewModels;

public static class ProtokolUtils
{
    public static XtraReport CreateReportByVersion(string versionKey, Prot prot, Dictionary<string, string> data, LanguageCode lang)
    {
        return versionKey switch
        {
            "2012" => new ReportProtokol2012(prot, data, lang),
            "PCR1" => new ReportProtokol2022(prot, data, lang),
            "SOD1" => new ReportProtokol2022(prot, data, lang),
            _ => new ReportProtokol2022(prot, data, lang),
        };
    }
}
