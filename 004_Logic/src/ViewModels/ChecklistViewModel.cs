/*
 * Backs the checklist screen. It loads or creates a Chl record, mirrors its columns into
 * observable properties and its ChlItems rows into Items, and writes both back on save.
 * InitializeAsync must run first: it loads localized labels, then either inserts a fresh Chl or
 * copies the stored one with its items, and records a snapshot string of the editable values so
 * BeforeExitAsync can tell whether anything changed. After initialization, changes to Items
 * trigger a background reload of Mds. The commands build HTML pages from localized words and
 * matter data, open document templates, send browser messages, create or refresh a linked Nl
 * record, and print or export a report built from a separate Chl copy.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using Data;
using Data.Contexts;
using Data.Models;
using DarkHelpers;
using FluentValidation;
using Logic.Config;
using Logic.Features.Settings;
using Logic.Helpers;
using Logic.Helpers.Search;
using Logic.Localization;
using Logic.Processors;
using Logic.Reports;
using Logic.Services.Abstractions;
using Logic.SharedConverters;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Logging;
using RuntimeTemplater.Dtos;
using RuntimeTemplater.Models;
using RuntimeTemplater.Templates;
using System.Collections.Specialized;
using System.IO;
using System.Text;
using Logic.Extensions;
using Logic.HelperModels;
using Logic.HelperModels.Dto;
using Logic.HelperModels.Enums;

namespace Logic.ViewModels;

public partial class ChecklistViewModel : BaseViewModel
{
	#region PrivateFields

	private readonly ILogger<ChecklistViewModel> _logger;
	private readonly IMatterSearcher _matterSearcher;
	private readonly IFileHandler _fileHandler;
	/// <summary>
	/// Invoked whenever BeforeExitAsync lets the page close, both when nothing changed and after
	/// the user confirms leaving; it may be null, which every call site checks.
	/// </summary>
	private readonly Func<Task> _asyncCallback;
	/// <summary>
	/// The persisted record this screen edits. It is assigned by the second constructor or, for a
	/// new checklist, by InitializeAsync, and its Id ties every saved ChlItems row to it.
	/// </summary>
	private Chl _chl;
	/// <summary>
	/// Baseline from GenerateValueHash, taken at the end of initialization and after each save;
	/// BeforeExitAsync compares the current value against it to detect unsaved edits.
	/// </summary>
	private string _hash;
	/// <summary>
	/// True until InitializeAsync finishes, so Items_CollectionChanged skips the Mds reload while
	/// LoadItems fills the collection.
	/// </summary>
	private bool _initializing = true;
	/// <summary>
	/// Stays true only for the constructor without a Chl; it decides whether InitializeAsync
	/// inserts a new record or loads the given one.
	/// </summary>
	private readonly bool _isNewChl = true;

	#endregion PrivateFields

	#region ObservableFields

	/// <summary>
	/// Nullable because a stored Chl may carry no date; a new checklist gets the current time in
	/// InitializeAsync.
	/// </summary>
	[ObservableProperty] private DateTime? _date;
	/// <summary>
	/// Kat1 to Kat3 mirror Item39: a stored 1, 2 or 3 sets the matching flag, and on save the first
	/// set flag decides the stored value.
	/// </summary>
	[ObservableProperty] private bool _kat1;
	[ObservableProperty] private bool _kat2;
	[ObservableProperty] private bool _kat3;
	/// <summary>
	/// Derived on load from Under and TranType and never written back; SetObjectFromProperties
	/// stores only LimitYes, as Under.
	/// </summary>
	[ObservableProperty] private bool _limitNo;
	[ObservableProperty] private bool _limitYes;
	/// <summary>
	/// The three Prepr flags mirror the single TranType code; on save, PreprKus is checked first,
	/// then PreprVolne, and the code falls back to the PreprCist value when neither is set.
	/// </summary>
	[ObservableProperty] private bool _preprCist;
	[ObservableProperty] private bool _preprKus;
	[ObservableProperty] private bool _preprVolne;
	/// <summary>
	/// Total of Pocet over Items, with missing amounts counted as zero; recalculated by
	/// UpdatePocetSum.
	/// </summary>
	[ObservableProperty] private decimal _pocetSum;
	[ObservableProperty] private int _checklistId;
	/// <summary>
	/// Item13 to Item31 copy one to one to and from the Chl columns of the same names; null columns
	/// load as 0.
	/// </summary>
	[ObservableProperty] private short _item13;
	[ObservableProperty] private short _item14;
	[ObservableProperty] private short _item15;
	[ObservableProperty] private short _item16;
	[ObservableProperty] private short _item17;
	[ObservableProperty] private short _item18;
	[ObservableProperty] private short _item19;
	[ObservableProperty] private short _item20;
	[ObservableProperty] private short _item21;
	[ObservableProperty] private short _item22;
	[ObservableProperty] private short _item23;
	[ObservableProperty] private short _item24;
	[ObservableProperty] private short _item25;
	[ObservableProperty] private short _item26;
	[ObservableProperty] private short _item27;
	[ObservableProperty] private short _item28;
	[ObservableProperty] private short _item29;
	[ObservableProperty] private short _item30;
	[ObservableProperty] private short _item31;
	[ObservableProperty] private string _driverSay;
	[ObservableProperty] private string _item40;
	[ObservableProperty] private string _item41;
	[ObservableProperty] private string _licplate1;
	[ObservableProperty] private string _licplate2;
	[ObservableProperty] private string _load;
	[ObservableProperty] private string _place;
	[ObservableProperty] private string _protAttach;
	[ObservableProperty] private string _recAdd;
	[ObservableProperty] private string _recName;
	[ObservableProperty] private string _senAdd;
	[ObservableProperty] private string _senName;
	[ObservableProperty] private string _traAdd;
	[ObservableProperty] private string _traDri2;
	[ObservableProperty] private string _traDri1;
	[ObservableProperty] private string _traIco;
	[ObservableProperty] private string _traName;
	[ObservableProperty] private string _unload;
	/// <summary>
	/// Mirrors the Chl lock state through IsLocked and SetIsLocked; it is part of the change
	/// snapshot, so locking or unlocking alone counts as an unsaved edit.
	/// </summary>
	[ObservableProperty] private bool _isLocked;
	/// <summary>
	/// Captions from here on are filled by LoadUiLanguage in the current language; they are not
	/// saved and are not part of the change snapshot.
	/// </summary>
	[ObservableProperty] private string _actAddEquipFor;
	[ObservableProperty] private string _actEditWB;
	[ObservableProperty] private string _actViewUnderLimit;
	[ObservableProperty] private string _actMDList;
	[ObservableProperty] private string _actMDRelation;
	[ObservableProperty] private string _actPoint17Item2011;
	[ObservableProperty] private string _actPoint17Item2;
	[ObservableProperty] private string _actPoint18Item1;
	[ObservableProperty] private string _actPoint20Item1;
	[ObservableProperty] private string _actPoint21Item1;
	[ObservableProperty] private string _actReferToZenrenex;
	[ObservableProperty] private string _actRiskCat1Title;
	[ObservableProperty] private string _actRiskCat2Title;
	[ObservableProperty] private string _actRiskCat3Title;
	[ObservableProperty] private string _actViewNWB;
	[ObservableProperty] private string _actViewOSV;
	[ObservableProperty] private string _actViewPPPN;
	[ObservableProperty] private string _actViewWB;
	[ObservableProperty] private string _addressTitle;
	[ObservableProperty] private string _attachmentTitle;
	[ObservableProperty] private string _carEquipmentTitle;
	[ObservableProperty] private string _cat1Title;
	[ObservableProperty] private string _cat2Title;
	[ObservableProperty] private string _cat3Title;
	[ObservableProperty] private string _checkedPersonTitle;
	[ObservableProperty] private string _checkedTitle;
	[ObservableProperty] private string _damagedTitle;
	[ObservableProperty] private string _dateTitle;
	[ObservableProperty] private string _irrelevantTitle;
	[ObservableProperty] private string _item12Title;
	[ObservableProperty] private string _item13Title;
	[ObservableProperty] private string _item14Title;
	[ObservableProperty] private string _item15Title;
	[ObservableProperty] private string _item16Title;
	[ObservableProperty] private string _item17Title;
	[ObservableProperty] private string _item18Title;
	[ObservableProperty] private string _item19Title;
	[ObservableProperty] private string _item20Title;
	[ObservableProperty] private string _item21Title;
	[ObservableProperty] private string _item22Title;
	[ObservableProperty] private string _item23Title;
	[ObservableProperty] private string _item24Title;
	[ObservableProperty] private string _item25Title;
	[ObservableProperty] private string _item26Title;
	[ObservableProperty] private string _item27Title;
	[ObservableProperty] private string _item28Title;
	[ObservableProperty] private string _item29Title;
	[ObservableProperty] private string _item30Title;
	[ObservableProperty] private string _item31Title;
	[ObservableProperty] private string _item39Title;
	[ObservableProperty] private string _item40Title;
	[ObservableProperty] private string _item41Title;
	[ObservableProperty] private string _licplate1Title;
	[ObservableProperty] private string _licplate2Title;
	[ObservableProperty] private string _limitNoTitle;
	[ObservableProperty] private string _limitYesTitle;
	[ObservableProperty] private string _loadTitle;
	[ObservableProperty] private string _matterCount;
	[ObservableProperty] private string _note1Title;
	[ObservableProperty] private string _note2Title;
	[ObservableProperty] private string _note3Title;
	[ObservableProperty] private string _papersTitle;
	[ObservableProperty] private string _placeTitle;
	[ObservableProperty] private string _preprCistTitle;
	[ObservableProperty] private string _preprKusTitle;
	[ObservableProperty] private string _preprVolneTitle;
	[ObservableProperty] private string _recNameTitle;
	[ObservableProperty] private string _senNameTitle;
	[ObservableProperty] private string _sumTitle;
	[ObservableProperty] private string _timeTitle;
	[ObservableProperty] private string _traDri1Title;
	[ObservableProperty] private string _traDri2Title;
	[ObservableProperty] private string _traIcoTitle;
	[ObservableProperty] private string _traNameTitle;
	[ObservableProperty] private string _transportTitle;
	[ObservableProperty] private string _underLimit;
	[ObservableProperty] private string _unloadTitle;

	#endregion ObservableFields

	#region PublicProperties

	/// <summary>
	/// Rows of the checklist. Its CollectionChanged handler raises a change for Items and, after
	/// initialization, reloads Mds; the item editor replaces its content through UpdateItems.
	/// </summary>
	public DarkObservableCollection<ChecklistItemDto> Items { get; set; } = new();

	/// <summary>
	/// Agreement rows for the UN numbers in Items, rebuilt by ReloadMdList, which replaces the
	/// whole content rather than editing it in place.
	/// </summary>
	public DarkObservableCollection<MdUnDto> Mds { get; set; } = new();

	#endregion PublicProperties

	#region Constructors

	/// <summary>
	/// Creates the view model for a new checklist. Services come from the DI container, and the
	/// handler is attached here so every later change of Items is seen, including those made while
	/// loading.
	/// </summary>
	public ChecklistViewModel(Func<Task> asyncCallback)
	{
		_asyncCallback = asyncCallback;
		_logger = DI.GetLogger<ChecklistViewModel>();
		_matterSearcher = DI.Resolve<IMatterSearcher>();
		_fileHandler = DI.Resolve<IFileHandler>();

		Items.CollectionChanged += Items_CollectionChanged;
	}

	/// <summary>
	/// Opens an existing checklist; InitializeAsync then copies its fields and loads its items
	/// instead of inserting a new record.
	/// </summary>
	public ChecklistViewModel(Chl chl, Func<Task> asyncCallback) : this(asyncCallback)
	{
		_chl = chl;
		_isNewChl = false;
	}

	#endregion Constructors

	#region AllOverrides

	protected override PellaToVersion[] GetSupportedVersions() => VersionsSupportedByFeature.Checklist;

	#endregion AllOverrides

	#region PublicMethods

	public override async Task InitializeAsync()
	{
		// Labels load first, so the page text is ready whichever branch follows.
		await LoadUiLanguage();

		if (_isNewChl)
		{
			// A new checklist is inserted at once so it has an Id before any item row is saved
			// under it.
			_chl = await CreateAndSaveChl();

			// Date is set before the baseline below is taken, so an untouched new checklist counts
			// as unchanged on exit.
			Date = DateTime.Now;
		}
		else
		{
			LoadPropertiesFromObject(_chl);
			// Items are loaded while _initializing is still true, so the handler does not reload
			// Mds on each change; the single reload below covers them.
			await LoadItems();
			await ReloadSpecialCollections();
		}

		// The baseline is taken only after all properties and items are in place, so the loaded
		// state is not reported as an edit.
		_hash = await GenerateValueHash();

		ChecklistId = _chl.Id;

		_initializing = false;
	}

	public override bool UseBeforeExit() => true;

	/// <summary>
	/// Returns true to keep the page open. With no changes since the baseline, or when the user
	/// chooses to leave, the callback runs and false lets the page close; choosing to keep working
	/// returns true without running it.
	/// </summary>
	public override async Task<bool> BeforeExitAsync()
	{
		var currentHash = await GenerateValueHash();

		if (currentHash == _hash)
		{
			if (_asyncCallback != null)
				await _asyncCallback();

			return false;
		}

		var answer = await AlertsService.DisplayAlert(
			Gen.common_sureToLeave,
			Gen.common_unsavedWorkWillBeLost,
			Gen.common_leave, Gen.common_keepWorking);

		if (answer == false)
			return true;

		if (_asyncCallback != null)
			await _asyncCallback();

		return false;
	}

	#endregion PublicMethods

	#region Commands

	[RelayCommand]
	private async Task SaveAsync()
	{
		// Copies the form into the tracked record before the update so the stored row matches what
		// is on screen.
		SetObjectFromProperties(_chl);

		using (var db = DbHelper.GetContext())
		{
			// The Chl row is saved first. Then all its stored item rows are deleted and
			// re-inserted from Items in a second SaveChanges, so the stored items end up matching
			// the current collection.
			db.Chl.Update(_chl);
			await db.SaveChangesAsync();

			var oldItems = db.ChlItems.Where(a => a.ChlId == _chl.Id);
			db.RemoveRange(oldItems);

			var newItems = GetChlItemsFromItems();
			db.ChlItems.AddRange(newItems);
			await db.SaveChangesAsync();
		}

		// A fresh baseline makes a later BeforeExitAsync compare against the saved state and not
		// report unsaved work.
		_hash = await GenerateValueHash();

		await NavigatorService.PopAsync(this);
	}

	[RelayCommand]
	private async Task EditItemsAsync()
	{
		// Opens the item editor on the same Items collection; UpdateItems receives the edited
		// rows, and UpdatePocetSum is passed so the total can follow edits.
		await NavigatorService.PushChecklistAddAsync(Items, UpdateItems, UpdatePocetSum);
	}

	[RelayCommand]
	private void Lock()
	{
		// Locking needs no confirmation, while Unlock asks first and leaves the state unchanged
		// when the user declines.
		IsLocked = true;
	}

	[RelayCommand]
	private async Task Unlock()
	{
		var answer = await AlertsService.DisplayAlert(
			Gen.common_sure,
			Gen.checklist_unlockConfirmation,
			Gen.common_yes, Gen.common_no);

		if (!answer)
			return;

		IsLocked = false;
	}

	[RelayCommand]
	private async Task ReferToZenrenexAsync(string link)
	{
		// Sends the link to the browser as a Kapitola reference for the current version and
		// language; the log line is written after sending.
		await CommunicatorService.SendMessage(new CommunicatorMessage(BrowserLinkType.Kapitola, CurrentZenrenexVersion, CurrentLanguage, link, true));
		_logger.LogDebug("Sending message " + link + " as a " + nameof(BrowserLinkType.Kapitola));
	}

	[RelayCommand]
	private async Task OpenDokladDocxAsync()
	{
		// The template name is a prefix plus the language text; for a language that prints as EN
		// this opens nlEN.dot under the docs path.
		var path = Path.Combine(SettingsService.DocsPath.Value, $"nl{CurrentLanguage}.dot");
		await TryOpenFileAsync(path);
	}

	[RelayCommand]
	private async Task OpenCmrDocxAsync()
	{
		var path = Path.Combine(SettingsService.DocsPath.Value, $"cmr{CurrentLanguage}.dot");
		await TryOpenFileAsync(path);
	}

	[RelayCommand]
	private async Task OpenUnderLimitAsync()
	{
		// Passes the rows mapped as they would be saved to the under-limit page; nothing is
		// written to the database here.
		var items = GetChlItemsFromItems();
		await NavigatorService.PushPodlimitAsync(CurrentLanguage, items);
	}

	[RelayCommand]
	private async Task CreateDokladAsync()
	{
		var answer = await AlertsService.DisplayAlert(
			Gen.common_sure,
			Gen.checklist_createOrUpdateNlConfirmation,
			Gen.common_yes, Gen.common_no);

		if (!answer)
			return;

		// After confirmation, the Nl linked to this checklist is reused with refreshed items, or a
		// new one is created and linked, then opened.
		var nl = FindOrCreateNlFromChecklist(_chl, Items);
		await NavigatorService.PushNlDokladAsync(Actions.Empty, nl);
	}

	[RelayCommand]
	private async Task ShowPPPN()
	{
		var lang = CurrentLanguage;
		string title;

		using (var db = DbHelper.GetContext())
		{
			title = db.GetWord("SPPPN", "main", lang.ToString());
		}

		// The title comes from the localized words; the body is text 5.4 fetched for the current
		// version and language.
		var html = await ZenrenexTexts.GetZenrenexTextAsync("5.4", "PPPN", CurrentZenrenexVersion, lang, false);
		await NavigatorService.PushBasicHtmlViewAsync(html, title, false);
	}

	[RelayCommand]
	private async Task OpenMdAsync()
	{
		// The link stays null, so the message carries only the Md type with version and language.
		string link = null;
		await CommunicatorService.SendMessage(new CommunicatorMessage(BrowserLinkType.Md, CurrentZenrenexVersion, CurrentLanguage, link, true));
		_logger.LogDebug($"Sending message {link} as a {nameof(BrowserLinkType.Md)}");
	}

	[RelayCommand]
	private async Task OpenMdDetailAsync(string mdNumber)
	{
		await CommunicatorService.SendMessage(new CommunicatorMessage(BrowserLinkType.Md, CurrentZenrenexVersion, CurrentLanguage, mdNumber, true));
		_logger.LogDebug("Sending message " + mdNumber + " as a " + nameof(BrowserLinkType.Md));
	}

	[RelayCommand]
	private async Task ShowDrivingCertificateAsync(int year)
	{
		// The image choice depends on the version number. From 2013 on, both a localized text and
		// the image follow the year argument, e.g. year 2015 reads SOsvedceni2015 and
		// cl17image1_2015.png. Below 2011 the plain image is used, and between 2011 and 2012 the
		// 2011 image; Text stays unset in both older cases.
		var versionNum = CurrentZenrenexVersion.Num;
		var lang = CurrentLanguage.ToString();
		var imagesPath = DI.Resolve<IAppSettings>().ImagesForHtmlPath.Value;
		var model = new DrivingCertificateModel();
		string title;

		using (var db = DbHelper.GetContext())
		{
			title = db.GetWord("SPoint17", "checklist", lang);

			if (versionNum >= 2013)
			{
				model.Text = db.GetWord($"SOsvedceni{year}", "checklist", lang);
				model.ImagePath = Path.Combine(imagesPath, $"cl17image1_{year}.png");
			}
			else
			{
				model.ImagePath = versionNum < 2011
					? Path.Combine(imagesPath, "cl17image1.png")
					: Path.Combine(imagesPath, "cl17image1_2011.png");
			}
		}

		var html = new DrivingCertificateTemplate(model).Transform();
		await NavigatorService.PushBasicHtmlViewAsync(html, title, false);
	}

	[RelayCommand]
	private async Task ShowForbiddenMattersAsync()
	{
		// Lists matters of the current version whose UN number is in the forbidden set and marks
		// those already present in Items.
		var version = CurrentZenrenexVersion;
		var cryptor = CryptorService;
		var lang = CurrentLanguage;
		var model = new ForbiddenMattersModel();
		string title;

		using (var db = DbHelper.GetContext())
		{
			// Only matters of the current ZENRENEX version that appear in the forbidden list are used.
			// The projection runs in memory after ToList and is enumerated by AddRange inside the
			// using block.
			var matters = _matterSearcher.SourceData
				.Where(a => Constants.ForbiddenMatters.Contains(a.Un) && a.Version == version.Code)
				.ToList()
				.Select(a => new ForbiddenMatterDto
				{
					Un = a.Un,
					Name = a.GetFullNameByLang(cryptor, lang),
					P3a = a.P3a,
					P3b = a.P3b,
					IsInTheList = Items.Any(item => item.Un == a.Un),
				});

			model.Matters.AddRange(matters);
			model.Heading = db.GetWord("SListTransportDeny", "main", lang.ToString());
			model.TransportDenied = db.GetWord("STransportDeny", "main", lang.ToString());
			title = db.GetWord("SListTransportDeny", "main", lang.ToString());
		}

		var html = new ForbiddenMattersTemplate(model).Transform();
		await NavigatorService.PushBasicHtmlViewAsync(html, title, false);
	}

	[RelayCommand]
	private async Task GenerateOznaceniVozidlaAsync(ChecklistItemDto item)
	{
		// The matter is found by the item's LatkaId in the searcher's in-memory data; a missing
		// match is logged and nothing is shown.
		var matter = _matterSearcher.SourceData.FirstOrDefault(a => a.Id == item.LatkaId);

		if (matter == null)
		{
			_logger.LogError($"Couldn't find the corresponding matter by the {nameof(DecryptableZenrenex.Id)} of {item?.LatkaId}");
			return;
		}

		using var db = DbHelper.GetContext();
		await OznaceniVozidlaCreator.GenerateAndShowAllOznaceniVozidlaForMatter(db, matter, CurrentZenrenexVersion, CurrentLanguage, StaticConfig.Rule, NavigatorService);
	}

	[RelayCommand]
	private async Task GenerateWaysOfTransportAsync(ChecklistItemDto item)
	{
		// The lookup and flag calculation run on a worker thread. A null result means the matter
		// was not found, and the command ends without opening a page.
		var model = await Task.Run(() =>
		{
			var matter = _matterSearcher.SourceData.FirstOrDefault(a => a.Id == item.LatkaId);

			if (matter == null)
			{
				_logger.LogError($"Couldn't find the corresponding matter by the {nameof(DecryptableZenrenex.Id)} of {item?.LatkaId}");
				return null;
			}

			// When the rule marks the matter as not transported, the free, tank, tank-free and
			// battery options are suppressed; the lump option depends only on P8 being filled.
			var isNoTransport = GeneralZenrenex.IsNoTransport(matter, StaticConfig.Rule.Type);
			var hasLump = !string.IsNullOrEmpty(matter.P8);
			var hasBk1 = Common.Contains(matter.P10, "BK1", false);
			var hasBk2 = Common.Contains(matter.P10, "BK2", false);
			var hasBk3 = Common.Contains(matter.P10, "BK3", false);
			// Free transport applies when P17 is filled or P10 names BK1, BK2 or BK3; the
			// non-short-circuit | evaluates every part but gives the same result as ||.
			var hasFree = (!string.IsNullOrEmpty(matter.P17) | hasBk1 | hasBk2 | hasBk3) && !isNoTransport;
			var hasTank = !string.IsNullOrEmpty(matter.P12) && !isNoTransport;
			// P10 is stripped of every (M) marker and BK code, and anything left means a tank-free
			// option. For example "(M) BK2" becomes "(M)BK2", then "BK2", then empty text, so no
			// option is added.
			var hasTankFree = !string.IsNullOrEmpty(matter.P10?.Replace("(M) ", "(M)")?.Replace("(M)", "")?.Replace("BK1", "")?.Replace("BK2", "")?.Replace("BK3", "")) && !isNoTransport;
			var hasTankBattery = false;

			// Battery needs P12 and P3a filled and the no-transport case ruled out; it then
			// requires (M) in P12 and compares Common.Substring results of P12, P3a and P20
			// against R, 3 and 22, all of which must differ.
			if (!string.IsNullOrEmpty(matter.P12) && !string.IsNullOrEmpty(matter.P3a) && !isNoTransport)
			{
				hasTankBattery = Common.Contains(matter.P12, "(M)", false)
					&& Common.Substring(matter.P12, 0) != "R"
					&& Common.Substring(matter.P3a, 0) != "3"
					&& Common.Substring(matter.P20, 0, 2) != "22";
			}

			var lang = CurrentLanguage.ToString();
			var result = new ZpusobyPrepravyModel();

			// Each applicable option adds one localized line in this fixed order. None holds the
			// text for when no option applies, and the heading doubles as the page title.
			using (var db = DbHelper.GetContext())
			{
				if (hasLump)
					result.WaysOfTransport.Add(db.GetWord("SCarLump", "main", lang));

				if (hasFree)
					result.WaysOfTransport.Add(db.GetWord("SCarFree", "main", lang));

				if (hasTank)
					result.WaysOfTransport.Add(db.GetWord("SCarTank", "main", lang));

				if (hasTankFree)
					result.WaysOfTransport.Add(db.GetWord("SCarTankFree", "main", lang));

				if (hasTankBattery)
					result.WaysOfTransport.Add(db.GetWord("SCarTankBat", "main", lang));

				result.None = db.GetWord("SCarNotSubject", "main", lang);
				result.Heading = db.GetWord("SWayOfTransport", "checklist", lang);
				result.Title = result.Heading;
			}

			return result;
		});

		if (model == null)
			return;

		var html = new ZpusobyPrepravyTemplate(model).Transform();
		await NavigatorService.PushBasicHtmlViewAsync(html, model.Title, false);
	}

	[RelayCommand]
	private async Task OpenCommonLoadAsync()
	{
		// Collects the matter for each item in Items order, skipping items whose LatkaId has no
		// match, and renders them all on one page.
		var matters = new List<DecryptableZenrenex>();

		foreach (var item in Items)
		{
			var matter = _matterSearcher.SourceData.FirstOrDefault(a => a.Id == item.LatkaId);

			if (matter != null)
				matters.Add(matter);
		}

		var lang = CurrentLanguage;
		string title;

		using (var db = DbHelper.GetContext())
		{
			title = db.GetWord("STitle", "spol-nakl", lang.ToString());
		}

		var html = await HtmlTemplateCreator.CreateSpolNakl(matters, CurrentZenrenexVersion, lang, StaticConfig.Rule);
		await NavigatorService.PushBasicHtmlViewAsync(html, title, false);
	}

	[RelayCommand]
	private async Task OpenVybavaAsync(ChecklistItemDto item)
	{
		// A missing matter is logged and the command ends without opening the equipment page.
		var matter = _matterSearcher.SourceData.FirstOrDefault(a => a.Id == item.LatkaId);

		if (matter == null)
		{
			_logger.LogError($"Couldn't find the corresponding matter by the {nameof(DecryptableZenrenex.Id)} of {item?.LatkaId}");
			return;
		}

		var html = await HtmlTemplateCreator.CreateVybavaForZenrenex(matter, CurrentLanguage);
		string title;

		using (var db = DbHelper.GetContext())
		{
			title = db.GetWord("SCarEquipment", "main", CurrentLanguage.ToString());
		}

		await NavigatorService.PushBasicHtmlViewAsync(html, title, false, false);
	}

	[RelayCommand]
	private async Task OpenRiskCatAsync(int riskCat)
	{
		var lang = CurrentLanguage.ToString();
		string html;
		string title;

		using (var db = DbHelper.GetContext())
		{
			// The number selects both words, e.g. 2 reads SRiskCat2 as the body and SRiskCat2Title
			// as the title; the body word is shown directly as HTML.
			html = db.GetWord($"SRiskCat{riskCat}", "checklist", lang);
			title = db.GetWord($"SRiskCat{riskCat}Title", "checklist", lang);
		}

		await NavigatorService.PushBasicHtmlViewAsync(html, title, false, false);
	}

	[RelayCommand]
	private async Task PrintAsync()
	{
		// Printing and exporting use a report built from the current form state, so unsaved edits
		// are included.
		await ReportUtils.PrintAsync(CreateReport());
	}

	[RelayCommand]
	private async Task PrintPreviewAsync()
	{
		await ReportUtils.PrintPreviewAsync(CreateReport());
	}

	[RelayCommand]
	private async Task ExportPdfAsync()
	{
		// The suggested file name joins the localized title and the displayed checklist number.
		await ReportUtils.GetPathAndExportToPdfAsync(CreateReport(), Gen.checklist_title + " " + ChecklistNumberDisplay.Convert(_chl.Id));
	}

	[RelayCommand]
	private async Task ExportDocxAsync()
	{
		await ReportUtils.GetPathAndExportToDocxAsync(CreateReport(), Gen.checklist_title + " " + ChecklistNumberDisplay.Convert(_chl.Id));
	}

	#endregion Commands

	#region PrivateMethods

	/// <summary>
	/// async void because it is an event handler. It notifies bindings of Items on every change but
	/// reloads Mds only after initialization.
	/// </summary>
	private async void Items_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
	{
		OnPropertyChanged(nameof(Items));

		if (_initializing)
			return;

		await ReloadSpecialCollections();
	}

	/// <summary>
	/// Groups reloads of collections derived from Items; Mds is the one reloaded here.
	/// </summary>
	private async Task ReloadSpecialCollections()
	{
		await ReloadMdListAsync();
	}

	private async Task ReloadMdListAsync()
	{
		// Runs the synchronous database query off the calling thread.
		await Task.Run(ReloadMdList);
	}

	/// <summary>
	/// Agreements (MD) of the current version covering the checklist's UN numbers, kept by the same
	/// state rule as the main window: the language code must have a MdStaty row.
	/// </summary>
	private void ReloadMdList()
	{
		var version = CurrentZenrenexVersion.Code;
		var lang = CurrentLanguage.ToString();
		// Items is copied with ToList before use; blank UN numbers are dropped and duplicates
		// removed, e.g. UN values 1203, 1203 and empty give the single value 1203.
		var uns = Items.ToList().Select(a => a.Un).Where(a => !string.IsNullOrEmpty(a)).Distinct().ToList();

		using var db = DbHelper.GetContext();
		// Each MdLatky row for one of those numbers yields one row per matching Md of the current
		// version, sorted by UN and then by Md Id.
		var mds = (from mdLatky in db.MdLatky
		           where uns.Contains(mdLatky.Un)
		           from md in db.Md.Where(a => (long?)a.Id == mdLatky.MdId && a.Version == version)
		           where db.MdStaty.Any(a => a.MdId == (long?)md.Id && a.Stat == lang)
		           orderby mdLatky.Un, md.Id
		           select new MdUnDto { MdId = md.Id, Cislo = md.Cislo, Un = mdLatky.Un, Platnost = md.Platnost, Ptv = md.Ptv })
			.ToList();
		// This runs on the worker thread started by ReloadMdListAsync and replaces the whole list
		// in one step.
		Mds.ReplaceRange(mds);
	}

	private void UpdatePocetSum()
	{
		// Null amounts count as zero, e.g. amounts 10, null and 2.5 give 12.5.
		PocetSum = Items.Sum(a => a.Pocet ?? 0);
	}

	/// <summary>
	/// Callback from the item editor. Replacing the rows raises CollectionChanged, which reloads
	/// Mds after initialization, and then the total is recomputed.
	/// </summary>
	private void UpdateItems(IEnumerable<ChecklistItemDto> items)
	{
		Items.ReplaceRange(items);
		UpdatePocetSum();
	}

	private async Task<Chl> CreateAndSaveChl()
	{
		// Inserts an empty Chl dated now; after SaveChangesAsync the record carries its generated
		// Id, which InitializeAsync copies to ChecklistId.
		var chl = new Chl { Date = DateTime.Now };

		using (var db = DbHelper.GetContext())
		{
			await db.Chl.AddAsync(chl);
			await db.SaveChangesAsync();
		}

		return chl;
	}

	private IEnumerable<ChlItems> GetChlItemsFromItems()
	{
		// The Select is lazy: it runs each time the result is enumerated and reads _chl.Id at that
		// moment. PocetN is recomputed as true when Pocet has no value, and Unit is stored as the
		// enum's text.
		return Items.Select(a => new ChlItems
		{
			ChlId = _chl.Id,
			LatkaId = a.LatkaId,
			Item = a.Item,
			Nazev = a.Nazev,
			P4 = a.P4,
			Pocet = a.Pocet,
			PocetN = !a.Pocet.HasValue,
			Un = a.Un,
			Unit = a.Unit.ToString(),
			P15 = a.P15,
			P3a = a.P3a,
			P3b = a.P3b,
		});
	}

	private Task<string> GenerateValueHash()
	{
		// Builds a comparison string rather than a digest. The values are joined with commas,
		// followed by one bracketed group per item; e.g. LatkaId 5, Pocet 10, PocetN false and
		// unit Kg add [5,10,False,Kg]. Labels, PocetSum and Mds are left out, so changing them
		// never counts as an edit.
		var values = new object[]
		{
			Place, Date, Licplate1, Licplate2, TraName, TraAdd, TraIco, TraDri1, TraDri2, SenName, SenAdd, Load, Unload,
			RecName, RecAdd, PreprKus, PreprVolne, PreprCist, LimitYes, LimitNo, Item13, Item14, Item15, Item16, Item17,
			Item18, Item19, Item20, Item21, Item22, Item23, Item24, Item25, Item26, Item27, Item28, Item29, Item30, Item31,
			Kat1, Kat2, Kat3, Item40, Item41, ProtAttach, DriverSay, IsLocked,
		};

		var items = Items.Select(a => $"[{a.LatkaId},{a.Pocet},{a.PocetN},{a.Unit}]");

		return Task.FromResult(string.Join(",", values) + string.Join(",", items));
	}

	private async Task TryOpenFileAsync(string filePath)
	{
		// A missing template is logged and reported to the user with its path instead of being
		// opened.
		if (!File.Exists(filePath))
		{
			_logger.LogError("Could not locate a file: {FilePath}", filePath);
			await AlertsService.DisplayError(Gen.files_docxTemplateNotFound, filePath, Gen.common_ok);
			return;
		}

		_fileHandler.OpenFileWithDefaultProgram(filePath);
	}

	private Nl FindOrCreateNlFromChecklist(Chl checklist, IEnumerable<ChecklistItemDto> items)
	{
		// Reuses the Nl referenced by NlId when that row still exists and refreshes its items;
		// when NlId is empty or points to a missing row, a new Nl is created and linked.
		if (checklist.NlId.HasValue)
		{
			using var db = DbHelper.GetContext();
			var nl = db.Nl.FirstOrDefault(a => a.Id == checklist.NlId);

			if (nl != null)
			{
				UpdateNlFromChecklist(nl, items);
				return nl;
			}
		}

		return CreateNlFromChecklist(_chl, Items);
	}

	private Nl CreateNlFromChecklist(Chl checklist, IEnumerable<ChecklistItemDto> items)
	{
		using var db = DbHelper.GetContext();

		// The Nl is saved first so it has an Id. That Id is converted with Common.LongToIntSafely
		// for the checklist's NlId, and the checklist update and the new item rows go out in the
		// second SaveChanges.
		var nl = new Nl();
		db.Nl.Add(nl);
		db.SaveChanges();

		checklist.NlId = Common.LongToIntSafely(nl.Id);
		db.Update(checklist);

		var nlItems = CreateNlItemsFromChecklistItems(nl, items);
		db.NlItems.AddRange(nlItems);
		db.SaveChanges();

		return nl;
	}

	private void UpdateNlFromChecklist(Nl nl, IEnumerable<ChecklistItemDto> items)
	{
		using var db = DbHelper.GetContext();

		// Existing item rows are deleted and saved before the fresh ones are inserted, so the Nl
		// ends up with exactly the current checklist rows.
		var oldItems = db.NlItems.Where(a => a.NlId == nl.Id);
		db.RemoveRange(oldItems);
		db.SaveChanges();

		var nlItems = CreateNlItemsFromChecklistItems(nl, items);
		db.NlItems.AddRange(nlItems);
		db.SaveChanges();
	}

	private List<NlItems> CreateNlItemsFromChecklistItems(Nl nl, IEnumerable<ChecklistItemDto> items)
	{
		var result = new List<NlItems>();

		// Builds one new NlItems per checklist item, in input order, through UpdateNlItem.
		foreach (var item in items)
		{
			var nlItem = new NlItems();
			UpdateNlItem(nlItem, nl, item);
			result.Add(nlItem);
		}

		return result;
	}

	private void UpdateNlItem(NlItems nlItem, Nl nl, ChecklistItemDto item)
	{
		// The item number is stored as Pol, and LatkaId is converted with Common.LongToIntSafely.
		nlItem.NlId = nl.Id;
		nlItem.LatkaId = Common.LongToIntSafely(item.LatkaId);
		nlItem.Nazev = item.Nazev;
		nlItem.Pol = item.Item;

		// Only kilograms go to weight. Every other unit goes to volume (m3, litres converted), and
		// the unused field is cleared.
		if (item.Unit == ChecklistUnit.Kg)
		{
			nlItem.Hmotnost = item.Pocet;
			nlItem.Objem = null;
			return;
		}

		// m3 keeps the amount with null as 0, and other units are converted from litres, e.g. 2500
		// gives Objem 2.5.
		nlItem.Objem = item.Unit == ChecklistUnit.m3 ? item.Pocet ?? 0m : GetVolumeFromAmountInLiters(item.Pocet);
		nlItem.Hmotnost = null;
	}

	private decimal GetVolumeFromAmountInLiters(decimal? amount)
	{
		// A missing amount gives 0. Otherwise litres are divided by 1000 and rounded to two
		// decimals with halves away from zero, e.g. 1234.5 gives 1.2345 then 1.23, and 1235 gives
		// 1.235 then 1.24.
		if (!amount.HasValue)
			return 0m;

		return Math.Round(amount.Value / 1000m, 2, MidpointRounding.AwayFromZero);
	}

	private ReportKontrolniList CreateReport()
	{
		// A separate Chl is filled from the form so unsaved edits appear in the report and the
		// tracked _chl is left as it is; SetObjectFromProperties still copies the real Id.
		var chl = new Chl();
		SetObjectFromProperties(chl);
		var items = GetChlItemsFromItems();

		return new ReportKontrolniList(chl, items, CurrentLanguage);
	}

	#region CollectionLoading

	private async Task LoadItems()
	{
		await using var db = DbHelper.GetContext();
		// Each DTO gets UpdatePocetSum in its constructor, and the stored Unit text is parsed back
		// into the ChecklistUnit enum.
		var items = (await db.ChlItems.Where(a => a.ChlId == _chl.Id).ToListAsync())
			.Select(a => new ChecklistItemDto(UpdatePocetSum)
			{
				LatkaId = a.LatkaId,
				Item = a.Item,
				Nazev = a.Nazev,
				P15 = a.P15,
				P4 = a.P4,
				P3a = a.P3a,
				P3b = a.P3b,
				Pocet = a.Pocet,
				PocetN = a.PocetN,
				Un = a.Un,
				Unit = a.Unit.TypeParseEnum<ChecklistUnit>(),
			});

		// Added while _initializing is true, so the handler only notifies bindings and does not
		// reload Mds.
		Items.AddRange(items);

		UpdatePocetSum();
	}

	#endregion CollectionLoading

	#region LoadingValues

	private void LoadPropertiesFromObject(Chl chl)
	{
		Place = chl.Place;
		Date = chl.Date;
		Licplate1 = chl.Licplate;
		Licplate2 = chl.Licplate2;
		TraName = chl.TraName;
		TraAdd = chl.TraAdd;
		TraIco = chl.TraIco;
		TraDri1 = chl.TraDri;
		TraDri2 = chl.TraDri2;
		SenName = chl.SenName;
		SenAdd = chl.SenAdd;
		Load = chl.Load;
		Unload = chl.Unload;
		RecName = chl.RecName;
		RecAdd = chl.RecAdd;
		// The single TranType code sets at most one of the three flags; a value other than K, F or
		// T leaves all three false.
		PreprKus = chl.TranType == "K";
		PreprVolne = chl.TranType == "F";
		PreprCist = chl.TranType == "T";
		// Null Under counts as false. LimitNo is set only when Under is not true and TranType is
		// K, e.g. Under null with TranType F leaves both flags false.
		LimitYes = chl.Under ?? false;
		LimitNo = !(chl.Under ?? false) && chl.TranType == "K";
		Item13 = chl.Item13 ?? 0;
		Item14 = chl.Item14 ?? 0;
		Item15 = chl.Item15 ?? 0;
		Item16 = chl.Item16 ?? 0;
		Item17 = chl.Item17 ?? 0;
		Item18 = chl.Item18 ?? 0;
		Item19 = chl.Item19 ?? 0;
		Item20 = chl.Item20 ?? 0;
		Item21 = chl.Item21 ?? 0;
		Item22 = chl.Item22 ?? 0;
		Item23 = chl.Item23 ?? 0;
		Item24 = chl.Item24 ?? 0;
		Item25 = chl.Item25 ?? 0;
		Item26 = chl.Item26 ?? 0;
		Item27 = chl.Item27 ?? 0;
		Item28 = chl.Item28 ?? 0;
		Item29 = chl.Item29 ?? 0;
		Item30 = chl.Item30 ?? 0;
		Item31 = chl.Item31 ?? 0;
		// Item39 selects one of Kat1 to Kat3; 0, null or any other value leaves all three false.
		Kat1 = (chl.Item39 ?? 0) == 1;
		Kat2 = (chl.Item39 ?? 0) == 2;
		Kat3 = (chl.Item39 ?? 0) == 3;
		Item40 = chl.Item40;
		Item41 = chl.Item41;
		ProtAttach = chl.ProtAtt;
		DriverSay = chl.DriverSay;
		IsLocked = chl.IsLocked();
	}

	private void SetObjectFromProperties(Chl chl)
	{
		// Keeps the tracked record's Id, also for the copy made in CreateReport; with no tracked
		// record it becomes 0.
		chl.Id = _chl?.Id ?? 0;
		chl.Place = Place;
		chl.Date = Date;
		chl.Licplate = Licplate1;
		chl.Licplate2 = Licplate2;
		chl.TraName = TraName;
		chl.TraAdd = TraAdd;
		chl.TraIco = TraIco;
		chl.TraDri = TraDri1;
		chl.TraDri2 = TraDri2;
		chl.SenName = SenName;
		chl.SenAdd = SenAdd;
		chl.Load = Load;
		chl.Unload = Unload;
		chl.RecName = RecName;
		chl.RecAdd = RecAdd;
		// With no flag set the code falls back to T, so a form with nothing chosen saves the same
		// as one with PreprCist set.
		chl.TranType = PreprKus ? "K" : PreprVolne ? "F" : "T";
		// Only LimitYes is stored; LimitNo is rebuilt from Under and TranType on the next load.
		chl.Under = LimitYes;
		chl.Item13 = Item13;
		chl.Item14 = Item14;
		chl.Item15 = Item15;
		chl.Item16 = Item16;
		chl.Item17 = Item17;
		chl.Item18 = Item18;
		chl.Item19 = Item19;
		chl.Item20 = Item20;
		chl.Item21 = Item21;
		chl.Item22 = Item22;
		chl.Item23 = Item23;
		chl.Item24 = Item24;
		chl.Item25 = Item25;
		chl.Item26 = Item26;
		chl.Item27 = Item27;
		chl.Item28 = Item28;
		chl.Item29 = Item29;
		chl.Item30 = Item30;
		chl.Item31 = Item31;
		// The first set flag wins, e.g. Kat2 and Kat3 both set store 2; none set stores 0.
		chl.Item39 = (short)(Kat1 ? 1 : Kat2 ? 2 : Kat3 ? 3 : 0);
		chl.Item40 = Item40;
		chl.Item41 = Item41;
		chl.ProtAtt = ProtAttach;
		chl.DriverSay = DriverSay;
		chl.SetIsLocked(IsLocked);
	}

	private async Task LoadUiLanguage()
	{
		// All labels are read through one context on a worker thread, and each property setter
		// raises its change notification from there.
		await Task.Run(() =>
		{
			var i = CurrentLanguage.ToString();
			using var db = DbHelper.GetContext();

			Title = db.GetWord("STitle", "checklist", i);
			PlaceTitle = db.GetWord("SPlace", "checklist", i);
			DateTitle = db.GetWord("SDate", "checklist", i);
			TimeTitle = db.GetWord("STime", "checklist", i);
			Licplate1Title = db.GetWord("SRegPlace", "checklist", i);
			Licplate2Title = db.GetWord("SRegPr", "checklist", i);
			TraNameTitle = db.GetWord("SCarrier", "checklist", i);
			AddressTitle = db.GetWord("SZenrenexPlace", "checklist", i);
			TraIcoTitle = db.GetWord("SCarrierICO", "checklist", i);
			TraDri1Title = db.GetWord("SDriver", "checklist", i);
			TraDri2Title = db.GetWord("SDriver2", "checklist", i);
			SenNameTitle = db.GetWord("SSender", "checklist", i);
			LoadTitle = db.GetWord("SLoad", "checklist", i);
			UnloadTitle = db.GetWord("SUnload", "checklist", i);
			RecNameTitle = db.GetWord("SRecipient", "checklist", i);
			PreprKusTitle = db.GetWord("STranPack", "checklist", i);
			PreprVolneTitle = db.GetWord("STranFree", "checklist", i);
			PreprCistTitle = db.GetWord("STranTank", "checklist", i);
			LimitYesTitle = db.GetWord("SYes", "checklist", i);
			LimitNoTitle = db.GetWord("SNo", "checklist", i);
			CheckedTitle = db.GetWord("SControled", "checklist", i);
			DamagedTitle = db.GetWord("SFailureYes", "checklist", i);
			IrrelevantTitle = db.GetWord("SFailureNo", "checklist", i);
			MatterCount = db.GetWord("SMatterCount", "checklist", i);
			SumTitle = db.GetWord("SSum", "checklist", i);
			UnderLimit = db.GetWord("SUnderLimit", "checklist", i);
			Item12Title = db.GetWord("SPoint12", "checklist", i);
			PapersTitle = db.GetWord("SPapers", "checklist", i);
			Item13Title = db.GetWord("SWayBill", "checklist", i);
			Item14Title = db.GetWord("SPPPN", "checklist", i);
			Item15Title = db.GetWord("SPoint15", "checklist", i);
			Item16Title = db.GetWord("SPoint16", "checklist", i);
			Item17Title = db.GetWord("SPoint17", "checklist", i);
			TransportTitle = db.GetWord("STransport", "checklist", i);
			Item18Title = db.GetWord("SPoint18", "checklist", i);
			Item19Title = db.GetWord("SPoint19", "checklist", i);
			Item20Title = db.GetWord("SPoint20", "checklist", i);
			Item21Title = db.GetWord("SPoint21", "checklist", i);
			Item22Title = db.GetWord("SPoint22", "checklist", i);
			Item23Title = db.GetWord("SPoint23", "checklist", i);
			Item24Title = db.GetWord("SPoint24", "checklist", i);
			Item25Title = db.GetWord("SPoint25", "checklist", i);
			Item26Title = db.GetWord("SPoint26", "checklist", i);
			Item27Title = db.GetWord("SPoint27", "checklist", i);
			CarEquipmentTitle = db.GetWord("SCarEquipment", "checklist", i);
			Item28Title = db.GetWord("SPoint28", "checklist", i);
			Item29Title = db.GetWord("SPoint29", "checklist", i);
			Item30Title = db.GetWord("SPoint30", "checklist", i);
			Item31Title = db.GetWord("SPoint31", "checklist", i);
			Cat1Title = db.GetWord("SCatI", "checklist", i);
			Cat2Title = db.GetWord("SCatII", "checklist", i);
			Cat3Title = db.GetWord("SCatIII", "checklist", i);
			Item39Title = db.GetWord("SPoint39", "checklist", i);
			Item40Title = db.GetWord("SPoint40", "checklist", i);
			AttachmentTitle = db.GetWord("SAttachment", "checklist", i);
			CheckedPersonTitle = db.GetWord("SCheckedPerson", "checklist", i);
			Item41Title = db.GetWord("SPoint41", "checklist", i);
			Note1Title = db.GetWord("SNoteI", "checklist", i);
			Note2Title = db.GetWord("SNoteII", "checklist", i);
			Note3Title = db.GetWord("SNoteIII", "checklist", i);
			ActReferToZenrenex = db.GetWord("SReferToZENRENEX", "checklist", i);
			ActViewUnderLimit = db.GetWord("SUnderLimitHint", "way-bill-new", i);
			ActViewWB = db.GetWord("SViewWB", "checklist", i);
			ActViewNWB = db.GetWord("SViewNWB", "checklist", i);
			ActEditWB = db.GetWord("SEditWB", "checklist", i);
			ActViewPPPN = db.GetWord("SViewPPPN", "checklist", i);
			ActMDList = db.GetWord("SMDList", "checklist", i);
			ActMDRelation = db.GetWord("SMDRelation", "checklist", i);
			ActViewOSV = db.GetWord("SViewOSV", "checklist", i);
			ActPoint17Item2011 = db.GetWord("SPoint17Item2011", "checklist", i);
			ActPoint17Item2 = db.GetWord("SPoint17Item2", "checklist", i);
			ActPoint18Item1 = db.GetWord("SPoint18Item1", "checklist", i);
			// These two words pass through Fill with an empty argument before they are assigned,
			// unlike the other labels.
			ActPoint20Item1 = db.GetWord("SPoint20Item1", "checklist", i).Fill(string.Empty);
			ActPoint21Item1 = db.GetWord("SPoint21Item1", "checklist", i);
			ActAddEquipFor = db.GetWord("SAddEquipFor", "checklist", i).Fill(string.Empty);
			ActRiskCat1Title = db.GetWord("SRiskCat1Title", "checklist", i);
			ActRiskCat2Title = db.GetWord("SRiskCat2Title", "checklist", i);
			ActRiskCat3Title = db.GetWord("SRiskCat3Title", "checklist", i);
		});
	}

	#endregion LoadingValues

	#endregion PrivateMethods
}
