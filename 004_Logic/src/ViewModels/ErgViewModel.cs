/*
 * Drives a screen that lists the guides of one version and language, shows one guide as HTML and
 * keeps a history of the guides viewed. LoadItems reads the guides from the database into the
 * Searcher's item list. Every way of opening a guide (the list command, a communicator message,
 * the history, startup and a language change) ends in LoadItemAsync, which builds the guide's
 * HTML, caches it on the item and sets Content. IsBusy is the shared guard: each entry point
 * returns early while it is set, so a second request made during a load is dropped rather than
 * queued.
 */
using System.Diagnostics.CodeAnalysis;
using System.Text.RegularExpressions;
using System.Windows.Input;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using Data;
using Data.Contexts;
using Data.Models;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Logging;
using RuntimeTemplater.Models;
using RuntimeTemplater.Templates;
using Logic.Config;
using Logic.Helpers;
using Logic.HelperModels;
using Logic.HelperModels.Dto;
using Logic.Localization;
using Logic.Services.Abstractions;

namespace Logic.ViewModels;

/// <summary>
/// ViewModel for the ERGs feature.
/// </summary>
public partial class ErgViewModel : BaseViewModel
{
	private readonly ILogger<ErgViewModel> _logger;
	private readonly LanguageCode _lang;
	private readonly ICommunicator<CommunicatorMessage> _communicator;
	private readonly ZenrenexVersion _version;

	/// <summary>
	/// Guide number to prefer on the first InitializeAsync. Null means the first visible guide is
	/// used.
	/// </summary>
	private readonly string? _ergToBeLoadedFirst;
	/// <summary>
	/// Set only after a guide loads successfully. ChangeLanguage uses it to reopen the same guide
	/// number in the new language.
	/// </summary>
	private string? _lastLoadedErgNumber;

	[ObservableProperty]
	private string? _content;

	public Searcher<ErgDto> Searcher { get; set; }
	public History<ErgDto> History { get; set; }
	public Languager Languager { get; set; }
	public ICommand LoadItemCommand { get; }

	/// <summary>
	/// Initializes a new instance of the <see cref = "ErgViewModel" /> with the given version and ERG.
	/// </summary>
	/// <param name = "version">The [A]DR version to use.</param>
	/// <param name = "erg">The ERG to load first.</param>
	public ErgViewModel(ZenrenexVersion version, string erg) : this(version)
	{
		_ergToBeLoadedFirst = erg;
	}

	/// <summary>
	/// Initializes a new instance of the <see cref = "ErgViewModel" /> with the given version.
	/// </summary>
	/// <param name = "version">The [A]DR version to use.</param>
	public ErgViewModel(ZenrenexVersion version)
	{
		_logger = DI.GetLogger<ErgViewModel>();
		_version = version;
		_communicator = this.CommunicatorService;
		_lang = this.CurrentLanguage;

		// The command goes through the busy-guarded wrapper, so a null parameter or a click during
		// a load does nothing.
		LoadItemCommand = new AsyncRelayCommand<ErgDto>(this.LoadItemNotFromHistoryAndBeBusyAsync);

		SetupSearcher();
		SetupHistory();
		SetupLanguager();
		SetupCommunicator();
	}

	protected override PellaToVersion[] GetSupportedVersions() => VersionsSupportedByFeature.Erg;

	[MemberNotNull(nameof(Searcher))]
	private void SetupSearcher()
	{
		Searcher = new Searcher<ErgDto>(this.CheckItemContainsFilter);
	}

	[MemberNotNull(nameof(History))]
	private void SetupHistory()
	{
		// History replays pass true, so LoadItemAsync does not add the item to the history again.
		History = new History<ErgDto>(
			async item =>
			{
				if (this.IsBusy) return;

				this.IsBusy = true;
				await this.LoadItemAsync(item, true);
				this.IsBusy = false;
			});
	}

	[MemberNotNull(nameof(Languager))]
	private void SetupLanguager()
	{
		// Starts at the screen's current language and offers only CZ and EN.
		Languager = Languager.Create(
			this.CurrentLanguage,
			LanguageCode.CZ,
			LanguageCode.EN);

		Languager.CurrentLanguageChanged +=
			async (_, _) =>
			{
				if (this.IsBusy) return;

				this.IsBusy = true;
				await ChangeLanguage();
				this.IsBusy = false;
			};
	}

	private void SetupCommunicator()
	{
		// An Erg message names a guide by its number.
		_communicator.RecieveMessage += async (_, args) =>
		{
			// The number must match exactly. If no item matches, FirstOrDefault gives null and the
			// wrapper returns without loading anything.
			if (args?.Type == BrowserLinkType.Erg && !string.IsNullOrEmpty(args.Text))
				await LoadItemNotFromHistoryAndBeBusyAsync(Searcher.Items.FirstOrDefault(a => a.Number == args.Text));
		};
	}

	public override async Task InitializeAsync()
	{
		if (this.IsBusy) return;

		this.IsBusy = true;
		await LoadItems(Languager.CurrentLanguage.Code);

		// Content is reset first, so nothing stale is shown when the list is empty or no item is
		// chosen.
		this.Content = null;
		if (Searcher.Items.Count > 0)
		{
			// Hidden guides are passed over here; LoadItemAsync refuses a hidden guide with the demo
			// alert.
			var item = GetItemToLoad(_ergToBeLoadedFirst, excludeHidden: true);
			if (item != null)
			{
				await LoadItemAsync(item, false);
			}
		}
		this.IsBusy = false;
	}

	[RelayCommand]
	private async Task LinkClickAsync(string? link)
	{
		var linkType = Common.GetBrowserLinkType(link);

		await _communicator.SendMessage(new CommunicatorMessage(
			linkType,
			_version,
			_lang,
			link,
			false));
	}
	
	private async Task LoadItemNotFromHistoryAndBeBusyAsync(ErgDto? item)
	{
		if (this.IsBusy || item == null) return;

		this.IsBusy = true;
		await this.LoadItemAsync(item, false);
		this.IsBusy = false;
	}

	internal async Task LoadItemAsync(ErgDto? item, bool triggeredFromHistory)
	{
		// The callers in this class already filter out null, so this only fires for outside
		// callers.
		if (item is null) throw new ArgumentNullException(nameof(item));

		// A guide hidden in the demo edition is refused, as hidden packagings and chapters are.
		if (item.IsHidden)
		{
			await AlertsService.DisplayAlert(Gen.demo_informationNotAvailableTitle, Gen.demo_informationNotAvailableText, Gen.common_ok);
			return;
		}

		try
		{
			// Only ZenrenexException is caught here. On that failure, Content, the last loaded
			// number and the history all stay as they were.
			await LoadItemContentAndHtml(item);
		}
		catch (ZenrenexException ex)
		{
			_logger.LogError(ex, "Loading item content failed");
			await AlertsService.DisplayAlert(
				"Chyba",
				ex.GetErrorMessage(),
				"OK");

			return;
		}

		// Content is updated only after the HTML exists, and the number is recorded for a later
		// language change.
		this.Content = item.FullHtml;
		_lastLoadedErgNumber = item.Number;

		if (!triggeredFromHistory)
		{
			History.Add(item);
		}
	}

	[RelayCommand]
	private async Task HomeAsync()
	{
		if (this.IsBusy) return;

		this.IsBusy = true;
		await _communicator.SendMessage(new CommunicatorMessage(
			BrowserLinkType.Latka,
			_version,
			_lang,
			null,
			true));
		this.IsBusy = false;
	}

	private async Task ChangeLanguage()
	{
		foreach (var item in Searcher.Items)
		{
			item.FullHtml = null;
		}

		// History entries hold items of the old language, which LoadItems is about to replace, so
		// the history is emptied first.
		History.Clear();

		var lang = Languager.CurrentLanguage.Code;
		await LoadItems(lang);

		this.Content = null;
		if (Searcher.Items.Count > 0)
		{
			var item = GetItemToLoad(_lastLoadedErgNumber, excludeHidden: true);
			if (item != null)
			{
				await LoadItemAsync(item, false);
			}
		}
	}
	
	private ErgDto? GetItemToLoad(string? prefferedErgNumber, bool excludeHidden)
	{
		// A preferred number is used only if that item exists and is visible. Otherwise the
		// fallback takes the first item of the whole list, and the hidden filter does not apply to
		// it. Example: in Demo with preferred "200", "200" is hidden, so the first list item is
		// returned whether hidden or not. With a null preference, the first visible item is
		// returned.
		var item = Searcher.Items
			                     .Where(a => !excludeHidden || !a.IsHidden)
			                     .Where(a => prefferedErgNumber == null || a.Number == prefferedErgNumber)
			                     .FirstOrDefault()
		           ?? Searcher.Items.FirstOrDefault();

		return item;
	}

	private async Task LoadItemContentAndHtml(ErgDto item)
	{
		// The built HTML is cached on the item instance. An empty string also counts as not built
		// and triggers a rebuild.
		if (string.IsNullOrEmpty(item.FullHtml))
		{
			item.FullHtml = await CreateItemHtml(item);
		}
	}

	internal async Task LoadItems(LanguageCode lang)
	{
		var items = await GetItemsFromDb(_version, lang);
		Searcher.Clear();

		// Hiding is applied after the database read, so the same read serves every edition.
		if (StaticConfig.Version == PellaToVersion.Demo)
		{
			// change hidden
			foreach (var item in items)
			{
				// In the Demo edition only the guide numbered "112" stays visible; every other
				// guide is hidden.
				item.IsHidden = item.Number != "112";
			}
		}

		foreach (var item in items)
		{
			Searcher.Items.Add(item);
		}
	}

	internal async Task<List<ErgDto>> GetItemsFromDb(ZenrenexVersion version, LanguageCode lang)
	{
		using var db = DbHelper.GetContext();

		// load erg
		var items = await db.Erg
			.Where(a => a.Version == version.Code && a.Lang == lang.ToString())
			.Where(a => !string.IsNullOrEmpty(a.Name) && !string.IsNullOrEmpty(a.ErgId))
			.Select(a => new ErgDto { Number = a.ErgId!, Name = a.Name! })
			.OrderBy(a => a.Number)
			.ToListAsync();

		return items;
	}

	private async Task<string> CreateItemHtml(ErgDto item)
	{
		// The ZenrenexException thrown here is caught by LoadItemAsync and shown as an alert.
		if (item == null) throw new ZenrenexException("ERG is null", "err_ergLoadFailed");
		if (string.IsNullOrEmpty(item.Number) ||
		    string.IsNullOrEmpty(item.Name))
		{
			// A guide without a number or name becomes an error page used as its content, instead
			// of an exception.
			return new ErrorTemplate(new ErrorModel
			{
				ErrorTitle = Gen.common_error,
				ErrorMessage = Gen.err_couldntLoadErg
			}).Transform();
		}

		var lang = this.Languager.CurrentLanguage.Code.ToString();

		var erg = new ErgModel();

		using var db = DbHelper.GetContext();

		// Guide rows link each guide number to instruction rows. The result is ordered by Poradi
		// and then Spec. That order is kept when the rows are split below by Podkat values 1 to 8,
		// one value per section.
		var pokyny = await db.ErgGuide
			.Join(db.ErgPokyny,
				  ergGuide => ergGuide.PokynId,
				  ergPokyn => ergPokyn.Id,
				  (ergGuide, ergPokyn) => new { Guide = ergGuide, Pokyn = ergPokyn })
			.Where(a => a.Guide.Version == _version.Code)
			.Where(a => a.Guide.Lang == lang)
			.Where(a => a.Guide.ErgId == item.Number)
			.OrderBy(a => a.Guide.Poradi)
			.ThenBy(a => a.Pokyn.Spec)
			.Select(a => a.Pokyn)
			.ToListAsync();

		erg.ErgNumber = item.Number;
		erg.ErgName = item.Name;
		erg.Title = item.Name;

		// Each section title is a word looked up by key in the "erg" group for the current
		// language.
		erg.PotentionalHazardsTitle = DbHelper.GetWord(db, "SPotentialHazards", "erg", lang)!;
		erg.HealthHazardsTitle = DbHelper.GetWord(db, "SHealth", "erg", lang)!;
		erg.HealthHazardsContent = await this.CreateHtmlErgSegment(
			db,
			pokyny
				.Where(a => a.Podkat == 1)
				.ToList(),
			lang);

		erg.FireOrExplosionHazardsTitle = DbHelper.GetWord(db, "SFireOrExplosion", "erg", lang)!;
		erg.FireOrExplosionHazardsContent = await this.CreateHtmlErgSegment(
			db,
			pokyny
				.Where(a => a.Podkat == 2)
				.ToList(),
			lang);

		erg.PublicSafetyTitle = DbHelper.GetWord(db, "SPublicSafety", "erg", lang)!;
		erg.PublicSafetyContent = await this.CreateHtmlErgSegment(
			db,
			pokyny
				.Where(a => a.Podkat == 3)
				.ToList(),
			lang);

		erg.ProtectiveClothingTitle = DbHelper.GetWord(db, "SProtectiveClothing", "erg", lang)!;
		erg.ProtectiveClothingContent = await this.CreateHtmlErgSegment(
			db,
			pokyny
				.Where(a => a.Podkat == 4)
				.ToList(),
			lang);

		erg.EvacuationTitle = DbHelper.GetWord(db, "SEvacuation", "erg", lang)!;
		erg.EvacuationContent = await this.CreateHtmlErgSegment(
			db,
			pokyny
				.Where(a => a.Podkat == 5)
				.ToList(),
			lang);

		// This heading has a title only. The fire, spill and first-aid sections that follow carry
		// their own content.
		erg.EmergencyResonseTitle = DbHelper.GetWord(db, "SEmergencyResonse", "erg", lang)!;

		erg.FireTitle = DbHelper.GetWord(db, "SFire", "erg", lang)!;
		erg.FireContent = await this.CreateHtmlErgSegment(
			db,
			pokyny
				.Where(a => a.Podkat == 6)
				.ToList(),
			lang);

		erg.SpillOrLeakTitle = DbHelper.GetWord(db, "SSpillOrLeak", "erg", lang)!;
		erg.SpillOrLeakContent = await this.CreateHtmlErgSegment(
			db,
			pokyny
				.Where(a => a.Podkat == 7)
				.ToList(),
			lang);

		erg.FirstAidTitle = DbHelper.GetWord(db, "SFirstAid", "erg", lang)!;
		erg.FirstAidContent = await this.CreateHtmlErgSegment(
			db,
			pokyny
				.Where(a => a.Podkat == 8)
				.ToList(),
			lang);

		return new ErgTemplate(erg).Transform();
	}

	private Task<string> CreateHtmlErgSegment(PellatoContext db, List<ErgPokyny> items, string lang)
	{
		// Builds one HTML list and opens a new header and list each time Spec rises above the last
		// header value. Example: Spec values null, 1, 1, 2 give
		// "<ul><li>a</li></ul>[SSpec1]<ul><li>b</li><li>c</li></ul>[SSpec2]<ul><li>d</li></ul>".
		// Because current starts at 0, a Spec of 0 or below never gets a header.
		var result = "<ul>";

		long current = 0;

		foreach (var item in items)
		{
			// create SSpec header
			if (item.Spec.HasValue && item.Spec > current)
			{
				current = (long)item.Spec;
				result += "</ul>" + DbHelper.GetWord(db, $"SSpec{item.Spec}", "erg", lang) + "<ul>";
			}

			result += $"<li>{item.Nazev}</li>";
		}

		// The work is synchronous. The result is wrapped in a Task only to match the awaited calls
		// above.
		return Task.FromResult(result + "</ul>");
	}

	private Task<bool> CheckItemContainsFilter(ErgDto item, string? filter)
	{
		// An empty filter counts as no match for every item.
		if (string.IsNullOrEmpty(filter)) return Task.FromResult(false);

		// The filter is escaped, so metacharacters are matched as plain text.
		var pattern = Regex.Escape(filter);
		// Matches a substring of the name or the number, ignoring case. Example: the filter "1.2"
		// matches only the literal text "1.2", not "1x2".
		return Task.FromResult(Regex.IsMatch(item.Name, pattern, RegexOptions.IgnoreCase)
		                       || Regex.IsMatch(item.Number, pattern, RegexOptions.IgnoreCase));
	}
}
