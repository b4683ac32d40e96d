/*
 * Shows one waste record, looked up by its code, with the matters linked to it and the selected
 * matter's note and sign images, and saves the last loaded code in settings. A load starts in
 * three ways: from InitializeAsync, using the constructor's code or else the saved code; from a
 * communicator Odpad message; or from a change of SelectedOdpad. Each of these ends in
 * LoadOdpad(Odpady), which fills the text properties, refills Matters and selects the first
 * matter. That selection runs OnSelectedMatterChanged, which fills the matter details. The
 * commands open the special-law page or send navigation messages through the communicator.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using DarkHelpers;
using Logic.Config;
using Logic.Extensions;
using Logic.Features.Settings;
using Logic.Helpers;
using Logic.HelperModels;
using Logic.HelperModels.Dto;
using Logic.Services.Abstractions;
using Microsoft.Extensions.Logging;
using Data;
using Data.Contexts;
using Data.Models;
using System.Collections.Specialized;
using System.Diagnostics.CodeAnalysis;
using System.IO;

namespace Logic.ViewModels;

public partial class PrevodnikViewModel: BaseViewModel
{
    /// <summary>
    /// Stays null when the two-argument constructor is used, so InitializeAsync falls back to the
    /// saved code.
    /// </summary>
    private readonly string _firstOdpadKodToLoad;
    private readonly ILogger<PrevodnikViewModel> _logger;
    private readonly ZenrenexVersion _version;
    private readonly LanguageCode _lang;
    private readonly INavigationService _navigator;
    private readonly ICommunicator<CommunicatorMessage> _communicator;
    private readonly IAppSettings _settings;

    [ObservableProperty] private string _laga;
    [ObservableProperty] private string _bas;
    [ObservableProperty] private string _sezOdpadu;
    [ObservableProperty] private string _nazevCz;
    [ObservableProperty] private string _kod;
    [ObservableProperty] private string _pozCz;
    [ObservableProperty] private string _matterNote;
    [ObservableProperty] private bool _zvlUstanEnabled;
    [ObservableProperty] private MatterOdpadDto _selectedMatter;
    [ObservableProperty] private Odpady _selectedOdpad;

    /// <summary>
    /// Exposed as a delegate so that the full list is read from a new database context only when a
    /// caller invokes it.
    /// </summary>
    public Func<List<Odpady>> AllOdpadyGetter => GetAllOdpady;
    public DarkObservableCollection<MatterOdpadDto> Matters { get; set; } = new();
    public DarkObservableCollection<string> MarkImagePaths { get; set; } = new();

    public PrevodnikViewModel(ZenrenexVersion version, LanguageCode lang)
    {
        _logger = DI.GetLogger<PrevodnikViewModel>();
        _version = version;
        _lang = lang;
        _navigator = DI.Resolve<INavigationService>();
        _communicator = DI.Resolve<ICommunicator<CommunicatorMessage>>();
        _settings = DI.Resolve<IAppSettings>();

        SetupCommunicator();
    }

    public PrevodnikViewModel(ZenrenexVersion version, LanguageCode lang, string odpadKod): this(version, lang)
    {
        _firstOdpadKodToLoad = odpadKod;
    }

    private void SetupCommunicator()
    {
        _communicator.RecieveMessage += (sender, args) =>
        {
            // Only Odpad links with non-empty text are handled here, and every other message type
            // is ignored.
            if (args?.Type != BrowserLinkType.Odpad || string.IsNullOrEmpty(args?.Text))
                return;
            
            // A message that arrives while IsBusy is set is dropped, not queued.
            if (IsBusy)
                return;
            IsBusy = true;
            // Trimming lets a code with surrounding spaces still match Kod, which is compared by
            // exact equality.
            LoadOdpad(args?.Text?.TrimStart()?.TrimEnd());
            IsBusy = false;
        };
    }

    protected override PellaToVersion[] GetSupportedVersions()
    {
        return VersionsSupportedByFeature.WasteConverter;
    }
        
    public override Task InitializeAsync()
    {
        // A code passed to the constructor wins, otherwise the code saved by the previous
        // LoadOdpad call is reloaded.
        var odpadKodToLoad = _firstOdpadKodToLoad == null ? _settings.LastLoadedWasteCode.Value : _firstOdpadKodToLoad;
        LoadOdpad(odpadKodToLoad);
        return Task.CompletedTask;
    }

    private void LoadOdpad(string odpadKod)
    {
        var odpad = FindOdpadByKod(odpadKod);
        // For an unknown code only an error is logged, and the displayed properties keep their
        // previous values.
        if (odpad is null) {
            _logger.LogError("Odpad not found: " + odpadKod);
            return;
        }
        LoadOdpad(odpad);
    }
    
    private Odpady FindOdpadByKod(string odpadKod)
    {
        using var db = DbHelper.GetContext();
        return db.Odpady.FirstOrDefault(a => a.Kod == odpadKod);
    }

    private void LoadOdpad(Odpady odpad)
    {
        Laga = odpad.Laga;
        Bas = odpad.Bas;
        SezOdpadu = odpad.SezOdpadu;
        NazevCz = odpad.NazevCz;
        Kod = odpad.Kod;
        PozCz = odpad.PozCz;
        // Matters must be refilled before the selection is set, so that the first item of the new
        // list is chosen. If there are no matters, the selection becomes null and the details are
        // cleared through OnSelectedMatterChanged.
        LoadMattersForOdpad(odpad.Id);
        SelectedMatter = Matters.FirstOrDefault();
        // Saving after each load makes the next start without a code reopen this waste.
        _settings.LastLoadedWasteCode.Set(odpad.Kod);
        _settings.Save();
    }

    private void LoadMattersForOdpad(long odpadId)
    {
        Matters.Clear();
        var matterRecords = GetMattersForOdpad(odpadId);
        Matters.AddRange(matterRecords, NotifyCollectionChangedAction.Add);
    }

    partial void OnSelectedMatterChanged(MatterOdpadDto value)
    {
        if (value is null) {
            ClearMatterDetails();
            return;
        }
        MatterNote = value.PozCz;
        // The special-law command needs P6, and ZvlUstanAsync also requires P8.
        ZvlUstanEnabled = !string.IsNullOrEmpty(value.P6);
        MarkImagePaths.Clear();
        MarkImagePaths.AddRange(GetMarksForMatterOdpad(value), NotifyCollectionChangedAction.Add);
    }

    partial void OnSelectedOdpadChanged(Odpady value)
    {
        // Choosing a waste directly reloads the view just as a code lookup does.
        LoadOdpad(value);
    }

    private void ClearMatterDetails()
    {
        MatterNote = null;
        ZvlUstanEnabled = false;
        MarkImagePaths.Clear();
    }

    private List<string> GetMarksForMatterOdpad(MatterOdpadDto matterOdpad)
    {
        var imagePaths = new List<string>();
        var p5Items = Splitter.GetP5Items(matterOdpad.P5);

        foreach (var p5 in p5Items)
        {
            // "5.2" maps to the image name "52_new", while other items keep their text before the
            // dots are removed.
            var p5Str = p5 == "5.2" ? "52_new": p5;
            // For example, an item "2.1" with suffix X gives "z21X.gif" under ImagesForAppPath,
            // and "5.2" gives "z52_newX.gif".
            var imagePath = Path.Combine(_settings.ImagesForAppPath.Value, "z" + p5Str.Replace(".", string.Empty) + _version.SafetySignSuffix + ".gif");
            imagePaths.Add(imagePath);
        }

        return imagePaths;
    }

    /// <summary>
    /// Matters linked to the waste in OdpadyVazby that exist in the current version, with the Czech
    /// name. The note is the link's own note, else the matter's note from OdpadyPoznamky.
    /// </summary>
    private List<MatterOdpadDto> GetMattersForOdpad(long odpadId)
    {
        using var db = DbHelper.GetContext();
        // Links whose matter has no Zenrenex row for this version are dropped by the inner join.
        // The notes join is a left join, so a link with no note row still appears. Results are
        // sorted by Un, then Nr.
        var matters = (from v in db.OdpadyVazby
                where v.IdOdpadu == odpadId
                from z in db.Zenrenex.Where(a => a.Version == _version.Code && a.LatkaId == v.LatkaId)
                from p in db.OdpadyPoznamky.Where(a => a.LatkaId == v.LatkaId).DefaultIfEmpty()
                orderby v.Un, v.Nr
                select new MatterOdpadDto
                {
                    LatkaId = v.LatkaId,
                    Un = v.Un,
                    Nr = v.Nr,
                    Name = z.Cz,
                    P5 = z.P5,
                    P6 = z.P6,
                    P8 = z.P8,
                    PozCz = v.PozCz ?? p.PozCz,
                })
            .ToList();
        // The Czech name is stored encrypted.
        matters.ForEach(a => a.Name = string.IsNullOrEmpty(a.Name) ? a.Name : CryptorService.Decrypt(a.Name));
        return matters;
    }

    private List<Odpady> GetAllOdpady()
    {
        using var db = DbHelper.GetContext();
        return db.Odpady.ToList();
    }

    [RelayCommand]
    private async Task ZvlUstanAsync()
    {
        // Both P6 and P8 are needed to build the page, so a missing value only logs and returns.
        if (_version is null || string.IsNullOrEmpty(SelectedMatter?.P6) || string.IsNullOrEmpty(SelectedMatter.P8))
        {
            _logger.LogError("One or more parameters are invalid: _version, P6, P8");
            return;
        }
        string html, window_specialLaw;
        // The context is disposed before navigation, so the HTML and the window title are both
        // read inside this block.
        using (var db = DbHelper.GetContext())
        {
            html = HtmlTemplateCreator.CreateZvlUstan(db, SelectedMatter?.P6, SelectedMatter?.P8);
            window_specialLaw = DbHelper.GetWord(db, "SSpecialLaw", "main", _lang.ToString());
        }
        await _navigator.PushBasicHtmlViewAsync(html, window_specialLaw, true, true);
    }

    [RelayCommand]
    private async Task OpenMatterAsync(string latkaId)
    {
        // IsBusy covers the send, so the communicator handler ignores incoming messages until the
        // send finishes.
        IsBusy = true;
        await _communicator.SendMessage(new CommunicatorMessage(BrowserLinkType.LatkaByLatkaId, _version, _lang, latkaId, false));
        IsBusy = false;
    }
        
    [RelayCommand]
    public async Task HomeAsync()
    {
        IsBusy = true;
        await _communicator.SendMessage(new CommunicatorMessage(BrowserLinkType.Latka, _version, _lang, null, true));
        IsBusy = false;
    }
}
