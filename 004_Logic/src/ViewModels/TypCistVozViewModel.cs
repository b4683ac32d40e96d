/*
 * Builds and shows an HTML page for one of several codes chosen by the user. The constructor lists
 * the codes in a fixed order and seeds a per-code cache with empty strings. InitializeAsync loads
 * the localized labels once into the shared _model on a background thread, then renders the
 * starting code. Each later selection renders through OnSelectedCodeChanged, which fills the cache
 * the first time a code is used and reuses it afterwards. IsBusy keeps a selection change during
 * initialization from rendering, because initialization renders at its end anyway.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using Data;
using Logic.Config;
using Logic.Helpers;
using Logic.HelperModels;
using Logic.Services.Abstractions;
using RuntimeTemplater.Models;
using RuntimeTemplater.Templates;

namespace Logic.ViewModels;

public partial class TypCistVozViewModel : BaseViewModel
{
    /// <summary>
    /// One model instance is shared by every code: PrepareModel fills the labels once, and only
    /// Code changes between renders.
    /// </summary>
    private readonly RuntimeTemplater.Models.TypCistVozModel  _model = new();
    private readonly ICommunicator<CommunicatorMessage>       _communicator;
    /// <summary>
    /// Holds rendered HTML keyed by code, where an empty string marks a code not rendered yet. Its
    /// keys are the only codes GetHtml can look up.
    /// </summary>
    private readonly Dictionary<string, string>               _codesAndHtml = new Dictionary<string, string>();
    private readonly LanguageCode _lang;
    private readonly ZenrenexVersion   _version;

    [ObservableProperty]
    private string? _selectedCode;

    public List<string> Codes { get; set; } = new();

    [ObservableProperty]
    private string? _htmlContent;

    public TypCistVozViewModel(ZenrenexVersion version, LanguageCode lang, string? code)
    {
        _lang = lang;
        // Setting the backing field instead of SelectedCode skips OnSelectedCodeChanged, so
        // nothing renders before InitializeAsync has loaded the labels.
        _selectedCode = code;

        _communicator = CommunicatorService;
        _version = version;

        Codes.Add("AT");
        Codes.Add("FL");

        _codesAndHtml.Add("AT", "");
        _codesAndHtml.Add("FL", "");

        // Versions numbered below 2017 get a fifth code, OX, placed between FL and EX/II. From
        // 2017 on, the list holds four codes.
        if (_version.Num < 2017)
        {
            Codes.Add("OX");
            _codesAndHtml.Add("OX", "");
        }

        Codes.Add("EX/II");
        Codes.Add("EX/III");

        _codesAndHtml.Add("EX/II", "");
        _codesAndHtml.Add("EX/III", "");
    }

    public override async Task InitializeAsync()
    {
        // Prevents a second concurrent run. The flag stays set across the await, so a selection
        // change arriving meanwhile is ignored.
        if (IsBusy) return;
        IsBusy = true;

        using (var context = DbHelper.GetContext())
        {
            var title = DbHelper.GetWord(context, "STitle", "tanks", _lang.ToString());
            Title     = StringTemplater.Fill(title, string.Empty);
        }

        await PrepareModel();

        // Renders only when SelectedCode is one of the listed codes.
        if (SelectedCode != null && _codesAndHtml.ContainsKey(SelectedCode))
        {
            // A starting code that is null or not in the list leaves HtmlContent unset until the
            // user picks one.
            GetHtml();
        }

        IsBusy = false;
    }

    /// <summary>
    /// This generated hook runs after SelectedCode changes. The new value must be one of the cache
    /// keys, because GetHtml indexes the dictionary directly and would throw on any other code.
    /// </summary>
    partial void OnSelectedCodeChanged(string? value)
    {
        if (IsBusy) return;
        IsBusy = true;

        if (SelectedCode != null)
        {
            GetHtml();
        }

        IsBusy = false;
    }


    /// <summary>
    /// The toolkit exposes this to the view as LinkClickedCommand. The link is passed on to the
    /// base class handler together with this page's communicator, version and language.
    /// </summary>
    [RelayCommand]
    private async Task LinkClicked(string? link)
    {
        await LinkClickedAsync(link, _communicator, _version, _lang, false);
    }

    #region Private methods

    private void GetHtml()
    {
        // Renders only on the first visit to a code. If the template produced an empty string, the
        // next visit renders again.
        if (string.IsNullOrEmpty(_codesAndHtml[SelectedCode]))
        {
            // Code is set on the shared model first, so the template receives the selected code
            // along with the labels loaded earlier.
            _model.Code = SelectedCode;
            _codesAndHtml[SelectedCode] = GenerateHtml(_model);
        }

        HtmlContent = _codesAndHtml[SelectedCode];
    }


    private string GenerateHtml(TypCistVozModel model)
    {
        var template = new TypCistVozTemplate(model);
        var html     = template.Transform();
        return html;
    }


    /// <summary>
    /// Runs every label lookup on a thread-pool thread. The context is opened inside the lambda, so
    /// it is created, used and disposed on that same thread.
    /// </summary>
    private async Task PrepareModel()
    {
        await Task.Run(() =>
        {
            using var context = DbHelper.GetContext();

            _model.MainTitle      = DbHelper.GetWord(context, "STitle",      "tanks", _lang.ToString());
            _model.TechSpecTitle  = DbHelper.GetWord(context, "STechSpec",   "tanks", _lang.ToString());
            _model.RequestsTitle  = DbHelper.GetWord(context, "SRequests",   "tanks", _lang.ToString());
            _model.CommentsTitle  = DbHelper.GetWord(context, "SComments",   "tanks", _lang.ToString());
            _model.RowCount       = 0;
            // This always builds ten comment entries, a through j, and a missing word becomes an
            // empty string. The other titles here keep whatever GetWord returns, including null.
            _model.Comments       = new List<string>
            {
                DbHelper.GetWord(context, "SCommenta", "tanks", _lang.ToString()) ?? "",
                DbHelper.GetWord(context, "SCommentb", "tanks", _lang.ToString()) ?? "",
                DbHelper.GetWord(context, "SCommentc", "tanks", _lang.ToString()) ?? "",
                DbHelper.GetWord(context, "SCommentd", "tanks", _lang.ToString()) ?? "",
                DbHelper.GetWord(context, "SCommente", "tanks", _lang.ToString()) ?? "",
                DbHelper.GetWord(context, "SCommentf", "tanks", _lang.ToString()) ?? "",
                DbHelper.GetWord(context, "SCommentg", "tanks", _lang.ToString()) ?? "",
                DbHelper.GetWord(context, "SCommenth", "tanks", _lang.ToString()) ?? "",
                DbHelper.GetWord(context, "SCommenti", "tanks", _lang.ToString()) ?? "",
                DbHelper.GetWord(context, "SCommentj", "tanks", _lang.ToString()) ?? ""
            };

            _model.ElecAccessTitle   = DbHelper.GetWord(context, "SElecAccess",   "tanks", _lang.ToString());
            _model.ElecAccess1Title  = DbHelper.GetWord(context, "SElecAccess1",  "tanks", _lang.ToString());
            _model.ElecAccess21Title = DbHelper.GetWord(context, "SElecAccess21", "tanks", _lang.ToString());
            _model.ElecAccess22Title = DbHelper.GetWord(context, "SElecAccess22", "tanks", _lang.ToString());
            _model.ElecAccess3Title  = DbHelper.GetWord(context, "SElecAccess3",  "tanks", _lang.ToString());
            _model.ElecAccess4Title  = DbHelper.GetWord(context, "SElecAccess4",  "tanks", _lang.ToString());
            _model.ElecAccess5Title  = DbHelper.GetWord(context, "SElecAccess5",  "tanks", _lang.ToString());
            _model.ElecAccess6Title  = DbHelper.GetWord(context, "SElecAccess6",  "tanks", _lang.ToString());
            _model.ElecAccess7Title  = DbHelper.GetWord(context, "SElecAccess7",  "tanks", _lang.ToString());
            _model.ElecAccess8Title  = DbHelper.GetWord(context, "SElecAccess8",  "tanks", _lang.ToString());
            _model.ElecAccess9Title  = DbHelper.GetWord(context, "SElecAccess9",  "tanks", _lang.ToString());
            _model.ElecAccess91Title = DbHelper.GetWord(context, "SElecAccess91", "tanks", _lang.ToString());
            _model.ElecAccess92Title = DbHelper.GetWord(context, "SElecAccess92", "tanks", _lang.ToString());

            _model.BreakSystemTitle   = DbHelper.GetWord(context, "SBreakSystem",   "tanks", _lang.ToString());
            _model.BreakSystem1Title  = DbHelper.GetWord(context, "SBreakSystem1",  "tanks", _lang.ToString());
            _model.BreakSystem11Title = DbHelper.GetWord(context, "SBreakSystem11", "tanks", _lang.ToString());
            _model.BreakSystem12Title = DbHelper.GetWord(context, "SBreakSystem12", "tanks", _lang.ToString());
            _model.FirePreventTitle    = DbHelper.GetWord(context, "SFirePrevent",  "tanks", _lang.ToString());
            _model.FirePrevent3Title   = DbHelper.GetWord(context, "SFirePrevent3", "tanks", _lang.ToString());
            _model.FirePrevent4Title   = DbHelper.GetWord(context, "SFirePrevent4", "tanks", _lang.ToString());
            _model.FirePrevent5Title   = DbHelper.GetWord(context, "SFirePrevent5", "tanks", _lang.ToString());
            _model.FirePrevent6Title   = DbHelper.GetWord(context, "SFirePrevent6", "tanks", _lang.ToString());
            _model.FirePrevent7Title   = DbHelper.GetWord(context, "SFirePrevent7", "tanks", _lang.ToString());
            _model.SpeedLimiterTitle = DbHelper.GetWord(context, "SSpeedLimiter", "tanks", _lang.ToString());
            _model.EquipmentJoinTitle = DbHelper.GetWord(context, "SEquipmentJoin", "tanks", _lang.ToString());
            _model.FuelDangerPreventionTitle = DbHelper.GetWord(context, "SFuelDangerPrevention", "tanks", _lang.ToString());

        });
    }
    #endregion Private methods
}
