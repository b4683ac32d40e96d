/*
 * Drives a tank-code lookup screen. It builds a searchable tree of every tank code for one version
 * and loads the selected code's notes, description parts, related tanks and allowed matters from
 * the database into observable collections. InitializeAsync loads localized titles, fills the tree
 * and then shows the code passed to the constructor. After that, selections from either list,
 * history navigation and link clicks load further codes. IsBusy is shared by all of these paths as
 * a re-entrancy guard, so property changes raised during a load do not start a second load.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.DependencyInjection;
using CommunityToolkit.Mvvm.Input;
using DarkHelpers;
using Data;
using Data.Contexts;
using Data.Models;
using Logic.Helpers;
using Logic.HelperModels;
using Logic.Services.Abstractions;
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Logging;
using System.Collections.Specialized;

namespace Logic.ViewModels
{
	public partial class KcViewModel : BaseViewModel
	{
		#region Fields

		private readonly ILogger<KcViewModel> _logger;
		private readonly ICryptor _cryptor;
		private readonly LanguageCode _lang;
		private readonly ZenrenexVersion _version;
		private readonly ICommunicator<CommunicatorMessage> _communicator;
		/// <summary>
		/// Code shown first by InitializeAsync; it is not validated here, and LoadTankByCode logs
		/// and skips it if it is null or empty.
		/// </summary>
		private readonly string _firstCodeToLoad;

		[ObservableProperty]
		private bool _allowedMattersEnabled = true;
		[ObservableProperty]
		private bool _contentsEnabled;
		[ObservableProperty]
		private string? _selectedAllTank;
		[ObservableProperty]
		private string? _selectedOtherTank;
		[ObservableProperty]
		private string? _currentTankCode;
		[ObservableProperty]
		private string? _classTitle;
		[ObservableProperty]
		private string? _classCodeTitle;
		[ObservableProperty]
		private string? _caseClassTitle;
		[ObservableProperty]
		private string? _vapourTension1Title;
		[ObservableProperty]
		private string? _vapourTension2Title;
		[ObservableProperty]
		private string? _allowedMattersTitle;
		[ObservableProperty]
		private string? _allowedMattersTankCodesTitle;
		[ObservableProperty]
		private string? _otherTanksTitle;
		#endregion Fields

		#region Properties

		/// <summary>
		/// Codes of other tanks whose KodovaniCisterenKody entries list the current tank's code;
		/// refilled on every load.
		/// </summary>
		public DarkObservableCollection<string> OtherTanks { get; set; } = new DarkObservableCollection<string>();
		public DarkObservableCollection<KodovaniCisteren> AllowedMatters { get; set; } = new DarkObservableCollection<KodovaniCisteren>();
		/// <summary>
		/// Codes of type 0 linked to the current P12 row; filled only when allowed matters are
		/// enabled for the code.
		/// </summary>
		public DarkObservableCollection<string> AllowedMattersTankCodes { get; set; } = new DarkObservableCollection<string>();
		public DarkObservableCollection<string> Notes { get; set; } = new DarkObservableCollection<string>();
		public DarkObservableCollection<string> CurrentTankCodeDescParts { get; set; } = new DarkObservableCollection<string>();
		public HierarchySearcher<TankCodeThing> AllTanksSearcher { get; }
		public History<string> History { get; }

		#endregion Properties

		#region Constructors and destructors

		public KcViewModel(ZenrenexVersion version, LanguageCode lang, string firstCodeToLoad)
		{
			_logger = DI.GetLogger<KcViewModel>();
			_cryptor = CryptorService;
			_lang = lang;
			_version = version;
			_communicator = CommunicatorService;
			_firstCodeToLoad = firstCodeToLoad;

			// Stays true until InitializeAsync finishes, so selection changes raised while the
			// tree and first code load are ignored by OnSelectedTankChanged.
			IsBusy = true;

			AllTanksSearcher = new HierarchySearcher<TankCodeThing>(DetermineThingContainsFilter, "Children");

			// History replays a code with triggeredFromHistory set to true, so navigating back or
			// forward does not push the same code onto the history again.
			History = new History<string>(tankCode =>
			{
				LoadTankByCode(tankCode, true);
			});
		}

		/// <summary>
		/// Headers never match, so a search shows only leaf codes. string.Contains is
		/// case-sensitive, so "l4" does not match "L4BN".
		/// </summary>
		private async Task<bool> DetermineThingContainsFilter(TankCodeThing thing, string filterText)
		{
			return await Task.Run(() => !thing.isHeader && thing.Name.Contains(filterText));
		}

		#endregion Constructors and destructors

		#region Methods

		public override async Task InitializeAsync()
		{
			await LoadUiLanguage();

			LoadAllTanks();

			LoadTankByCode(_firstCodeToLoad, false);

			IsBusy = false;
		}

		private async Task LoadUiLanguage()
		{
			// Runs on a worker thread and opens one context for all nine localized titles in the
			// "tanks-code" group.
			await Task.Run(() =>
			{
				using PellatoContext db = DbHelper.GetContext();
				Title = DbHelper.GetWord(db, "STitle", "tanks-code", _lang.ToString());
				AllowedMattersTitle = DbHelper.GetWord(db, "SAllowedMatter", "tanks-code", _lang.ToString());
				AllowedMattersTankCodesTitle = DbHelper.GetWord(db, "SAllowedMatterTankCodes", "tanks-code", _lang.ToString());
				OtherTanksTitle = DbHelper.GetWord(db, "SOtherTanks", "tanks-code", _lang.ToString());
				ClassTitle = DbHelper.GetWord(db, "SClass", "tanks-code", _lang.ToString());
				ClassCodeTitle = DbHelper.GetWord(db, "SClassCode", "tanks-code", _lang.ToString());
				CaseClassTitle = DbHelper.GetWord(db, "SCaseClass", "tanks-code", _lang.ToString());
				VapourTension1Title = DbHelper.GetWord(db, "SVapourTension1", "tanks-code", _lang.ToString());
				VapourTension2Title = DbHelper.GetWord(db, "SVapourTension2", "tanks-code", _lang.ToString());
			});
		}

		partial void OnSelectedAllTankChanged(string? value)
		{
			OnSelectedTankChanged(value);
		}

		partial void OnSelectedOtherTankChanged(string? value)
		{
			OnSelectedTankChanged(value);
		}

		/// <summary>
		/// Shared by both list selections. The busy guard drops changes made while another load or
		/// a link click is in progress; an empty selection only toggles IsBusy.
		/// </summary>
		private void OnSelectedTankChanged(string? newSelectedTank)
		{
			if (IsBusy)
			{
				return;
			}
			IsBusy = true;
			if (!String.IsNullOrEmpty(newSelectedTank))
			{
				LoadTankByCode(newSelectedTank, false);
			}
			IsBusy = false;
		}

		private void LoadTankByCode(string code, bool triggeredFromHistory)
		{
			if (String.IsNullOrEmpty(code))
			{
				_logger.LogError("Parameters are null or empty: code");
				return;
			}

			// Notes and the description use the raw code, so "(M)" still adds the MEGC part.
			// Database lookups use the prepared code without the suffix.
			LoadNotesForTank(code);
			LoadTankCodeAndDesc(code);
			string preparedCode = PrepareTankCode(code);
			string kcKod;

			using (PellatoContext db = DbHelper.GetContext())
			{
				kcKod = db.KodovaniCisteren
					.FirstOrDefault(a => a.Kod == preparedCode)?.Kod ?? "";

				// -1 marks a missing P12 row for this version. LoadOtherTanks and
				// LoadAllowedMatters both check for -1 and return after clearing their
				// collections.
				long kcId = db.P12
					.FirstOrDefault(a => a.Kod == kcKod && a.Version == _version.Code)?.Id ?? -1;

				// Must be set before LoadAllowedMatters, which reads AllowedMattersEnabled both
				// there and in GetAllowedMatters.
				AllowedMattersEnabled = GetAllowedMattersEnabled(preparedCode);

				LoadOtherTanks(db, kcId);
				LoadAllowedMatters(db, kcKod, kcId);

				if (!triggeredFromHistory)
				{
					// Added only after a successful load. A null or empty code returns early and
					// never reaches the history.
					History.Add(code);
				}
			}
		}

		private void LoadNotesForTank(string tankCode)
		{
			// Cleared first, so a code matching none of the prefixes ends up with no notes.
			// GetTankNote may return null, and that null is added as it is.
			Notes.Clear();
			if (String.IsNullOrWhiteSpace(tankCode))
			{
				return;
			}
			if (tankCode.StartsWith('L') || tankCode.StartsWith('S'))
			{
				string? note1 = GetTankNote("POZNCistLS1");
				Notes.Add(note1);
				string? note2 = GetTankNote("POZNCistLS2");
				Notes.Add(note2);
			}
			if (tankCode.StartsWith('C') || tankCode.StartsWith('P') || tankCode.StartsWith('R'))
			{
				string? note1Cpr = GetTankNote("POZNCistCPR1");
				// Replaces the quoted asterisk in the first C/P/R note with a quoted x; the quote
				// characters must match exactly for the replace to happen.
				note1Cpr = note1Cpr?.Replace("“*“", "“x“");
				Notes.Add(note1Cpr);
				string? note2Cpr = GetTankNote("POZNCistCPR2");
				Notes.Add(note2Cpr);
			}

			string[] pomyslneTabuleNeminneCisterny = new[]
			{
				"L10BN",
				"L15DH",
				"L2,65CN",
				"L4DV",
				"L4BV",
				"L4DN",
				"P22DH",
				"S4AN",
				"S2,65AN"
			};
			// Exact, case-sensitive match against the raw code, so "L10BN(+)" would not get this
			// note.
			if (pomyslneTabuleNeminneCisterny.Contains(tankCode))
			{
				using PellatoContext db = DbHelper.GetContext();
				string note = DbHelper.GetWord(db, "SNoteNotInHierarchy", "tanks-code", _lang.ToString());
				Notes.Add(note);
			}
		}

		private string? GetTankNote(string key)
		{
			return ZenrenexTexts.GetZenrenexText("4.3", key, _version, _lang, false);
		}

		private void LoadAllowedMatters(PellatoContext db, string code, long p12id)
		{
			// Cleared before the guards, so an invalid id or code leaves the list empty rather
			// than showing the previous tank's matters.
			AllowedMatters.Clear();
			if (p12id == -1L)
			{
				_logger.LogError("Parameters invalid: p12id");
				return;
			}
			if (String.IsNullOrEmpty(code))
			{
				_logger.LogError("Parameters are null or empty: code");
				return;
			}

			List<KodovaniCisteren> allowedMatters = GetAllowedMatters(db, code, p12id);

			if (AllowedMattersEnabled)
			{
				AllowedMatters.AddRange(allowedMatters, NotifyCollectionChangedAction.Add);
			}
		}

		private List<KodovaniCisteren> GetAllowedMatters(PellatoContext db, string code, long p12id)
		{
			List<KodovaniCisteren> allowedMatters = new List<KodovaniCisteren>();
			// Holds only the single code, so the loop below runs once and returns every
			// KodovaniCisteren row of this version with that code.
			List<string> allowedMattersCodes = new List<string>
			{
				code
			};

			// Side effect: this also refreshes the tank-code list shown beside the matters, even
			// though the method's result is only the matter rows.
			AllowedMattersTankCodes.Clear();
			if (AllowedMattersEnabled)
			{
				List<string> matterCodes = GetAllowedMatterCodes(db, p12id, 0);
				AllowedMattersTankCodes.AddRange(matterCodes, NotifyCollectionChangedAction.Add);
			}

			foreach (string item in allowedMattersCodes)
			{
				foreach (KodovaniCisteren kc in db.KodovaniCisteren
					.Where(a => a.Version == _version.Code && a.Kod == item))
				{
					allowedMatters.Add(kc);
				}
			}

			return allowedMatters;
		}

		private List<string> GetAllowedMatterCodes(PellatoContext db, long id, int type)
		{
			return db.KodovaniCisterenKody
				.Where(a => a.KcId == id && a.Type == type)
				.Select(a => a.Kod)
				.OrderBy(a => a)
				.ToList();
		}

		private void LoadTankCodeAndDesc(string code)
		{
			CurrentTankCode = code;
			// ReplaceRange swaps the whole description in one step instead of clearing and adding
			// each part.
			CurrentTankCodeDescParts.ReplaceRange(GetTankCodeDescParts(code));
		}

		private List<string> GetTankCodeDescParts(string code)
		{
			string prepCode = PrepareTankCode(code);
			using PellatoContext db = DbHelper.GetContext();
			List<string> parts = TankCodes.GetTankCodeTipParts(db, prepCode, _lang);
			if (Common.Contains(code, "(M)", false))
			{
				parts.Add(DbHelper.GetWord(db, "SMEGC", "tanks-code", _lang.ToString()));
			}
			// Each part is passed through LinkCreator.AddLinks, and the resulting links are
			// handled by LinkClickedAsync.
			return parts
				.Select(a => LinkCreator.AddLinks(a, null))
				.ToList();
		}

		private void LoadOtherTanks(PellatoContext db, long kcId)
		{
			OtherTanks.Clear();
			if (kcId == -1L)
			{
				_logger.LogError("One or more parameters are invalid: kcId");
				return;
			}

			List<string> otherTanks = GetOtherTanks(db, kcId);
			foreach (string otherTank in otherTanks)
			{
				OtherTanks.Add(otherTank);
			}
		}

		private List<string> GetOtherTanks(PellatoContext db, long kcId)
		{
			// Resolves the id back to the P12 code. The query then finds every P12 code whose
			// KodovaniCisterenKody rows reference that code, without duplicates and sorted.
			string? kod = db.P12.FirstOrDefault(a => a.Id == kcId)?.Kod;

			return (from kc1 in db.KodovaniCisterenKody
					from p12 in db.P12
					where kc1.KcId == p12.Id
					where kc1.Kod == kod
					select p12.Kod)
					.Distinct()
					.OrderBy(a => a)
					.AsNoTracking()
					.ToList();
		}

		private void LoadAllTanks()
		{
			// Tree rebuild: codes starting with L, S, or C/P/R go under the three localized
			// headers. Codes with any other first letter are not shown.
			AllTanksSearcher.Items.Clear();
			List<string?> codes = GetAllTanks();
			string headerLiquids, headerFMatters, headerGases;
			using (PellatoContext db = DbHelper.GetContext())
			{
				headerLiquids = DbHelper.GetWord(db, "SHeaderLiquids", "tanks-code", _lang.ToString());
				headerFMatters = DbHelper.GetWord(db, "SHeaderFlowingMatters", "tanks-code", _lang.ToString());
				headerGases = DbHelper.GetWord(db, "SHeaderGases", "tanks-code", _lang.ToString());
			}

			TankCodeThing tankCodeThingLiquids = new() { Name = headerLiquids, isHeader = true };
			TankCodeThing tankCodeThingFMatters = new() { Name = headerFMatters, isHeader = true };
			TankCodeThing tankCodeThingGases = new() { Name = headerGases, isHeader = true };
			foreach (string? tankCode in codes)
			{
				if (tankCode.StartsWith('L'))
				{
					tankCodeThingLiquids.Children.Add(new TankCodeThing() { Name = tankCode });
				}
				else if (tankCode.StartsWith('S'))
				{
					tankCodeThingFMatters.Children.Add(new TankCodeThing() { Name = tankCode });
				}
				else if (tankCode.StartsWith('C') || tankCode.StartsWith('P') || tankCode.StartsWith('R'))
				{
					tankCodeThingGases.Children.Add(new TankCodeThing() { Name = tankCode });
				}
			}
			AllTanksSearcher.Items.Add(tankCodeThingLiquids);
			AllTanksSearcher.Items.Add(tankCodeThingFMatters);
			AllTanksSearcher.Items.Add(tankCodeThingGases);
		}

		private List<string?> GetAllTanks()
		{
			using PellatoContext db = DbHelper.GetContext();
			return db.P12
				.Where(a => a.Version == _version.Code)
				.Select(a => a.Kod)
				.AsNoTracking()
				.ToList();
		}

		/// <summary>
		/// Always returns false, whether or not a message was sent. A click made while busy is
		/// ignored.
		/// </summary>
		[RelayCommand]
		public async Task<bool> LinkClickedAsync(string? linkClicked)
		{
			if (IsBusy)
			{
				return false;
			}
			IsBusy = true;

			BrowserLinkType linkType = Common.GetBrowserLinkType(linkClicked);
			switch (linkType)
			{
				// Chapter, substance and packaging links are forwarded through the communicator
				// with this view's version and language. Other link types are only logged when
				// invalid, or otherwise ignored.
				case BrowserLinkType.Kapitola:
				case BrowserLinkType.Latka:
				case BrowserLinkType.Obal:
					await _communicator.SendMessage(new CommunicatorMessage(linkType, _version, _lang, linkClicked, false));
					break;
				case BrowserLinkType.Invalid:
					_logger.LogError("Link " + linkClicked + " is invalid");
					break;
				default:
					break;
			}

			IsBusy = false;
			return false;
		}

		/// <summary>
		/// Removes every parenthesised single character once a "(+)" or "(M)" marker is present.
		/// For example, "L4BN(+)" gives "L4BN", and "S4AN (M)" gives "S4AN " and then "S4AN" after
		/// Trim.
		/// </summary>
		private string PrepareTankCode(string code)
		{
			bool containsPlus = Common.Contains(code, "(+)", false);
			bool containsM = Common.Contains(code, "(M)", false);
			if (!containsPlus && !containsM)
			{
				return code;
			}
			string prepCodeTemp = System.Text.RegularExpressions.Regex.Replace(code, "\\(.{1}\\)", string.Empty);
			return prepCodeTemp.Trim();
		}

		private bool GetAllowedMattersEnabled(string preparedCode)
		{
			// Uses the first character of the prepared code. With the argument order used
			// elsewhere in this class, allowed matters are disabled when " CPR" contains that
			// character, so "C22BN" gives false and "L4BN" gives true.
			string kodOne = Common.Substring(preparedCode, 0, 1);
			bool alloved = !Common.Contains(" CPR", kodOne, false);
			return alloved;
		}

		#endregion Methods
	}
}
