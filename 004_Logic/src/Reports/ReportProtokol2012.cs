using System.Collections.Generic;
using Data.Models;
using Logic.HelperModels;

namespace Logic.Reports;

/// <summary>
/// Control protocol on the 2012 form: the same header and form values as the 2022 one, in the 2012
/// layout.
/// </summary>
public class ReportProtokol2012 : ReportProtokol2022
{
    public ReportProtokol2012(Prot prot, Dictionary<string, string> data, LanguageCode lang)
        : base(prot, data, lang, "Logic.Prints.ReportProtokol2012.repx")
    {
    }
}
