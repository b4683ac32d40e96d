/*
 * Edits a checklist's item list, starting from the items passed in. The user adds entries chosen
 * from search results and removes entries. An entry flagged as no-transport is added only after
 * the user confirms. CleanupAsync returns the list to the parent through a callback.
 * InitializeAsync loads three localized titles from the database on a background thread.
 */
using System.Collections.Specialized;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using Data;
using Data.Contexts;
using DarkHelpers;
using Logic.Config;
using Logic.Extensions;
using Logic.HelperModels;
using Logic.HelperModels.Dto;
using Logic.Helpers;
using Logic.Helpers.Search;
using Logic.Localization;
using Logic.Processors;

namespace Logic.ViewModels;

public partial class ChecklistAddViewModel : BaseViewModel
{
	private readonly Action<IEnumerable<ChecklistItemDto>> _reloadItemsInParentCallback;
	/// <summary>
	/// Passed to every new ChecklistItemDto through its constructor.
	/// </summary>
	private readonly Action _updatePocetSumAction;

	[ObservableProperty]
	private string _fishTitle;
	[ObservableProperty]
	private string _deniedTitle;
	[ObservableProperty]
	private string _notTitle;

	public DarkObservableCollection<ChecklistItemDto> Items { get; } = new DarkObservableCollection<ChecklistItemDto>();

	public IMatterSearcher MatterSearcher { get; set; }
	public LanguageCode Lang { get; set; }
	public Services.Abstractions.ICryptor Cryptor { get; set; }
	public RuleType RuleType { get; set; }

	public ChecklistAddViewModel(IEnumerable<ChecklistItemDto> items, Action<IEnumerable<ChecklistItemDto>> reloadItemsInParentCallback, Action updatePocetSumAction)
	{
		// A snapshot taken once: unlike CurrentLanguage, Lang does not follow later setting
		// changes.
		Lang = CurrentLanguage;
		Cryptor = CryptorService;
		RuleType = StaticConfig.Rule;
		_updatePocetSumAction = updatePocetSumAction;
		_reloadItemsInParentCallback = reloadItemsInParentCallback;
		// The starting items are added under the Add change action.
		Items.AddRange(items, NotifyCollectionChangedAction.Add);
		MatterSearcher = DI.Resolve<IMatterSearcher>();
	}

	protected override PellaToVersion[] GetSupportedVersions()
		=> VersionsSupportedByFeature.Checklist;

	public override async Task InitializeAsync()
	{
		await LoadUiLanguage();
	}

	public override Task CleanupAsync()
	{
		// Hands over the live collection, not a copy.
		_reloadItemsInParentCallback?.Invoke(Items);
		return Task.CompletedTask;
	}

	[RelayCommand]
	private async Task AddToItems(DecryptableZenrenex zenrenex)
	{
		// The rule type decides the flag. Declining the prompt returns without adding.
		if (GeneralZenrenex.IsNoTransport(zenrenex, RuleType.Type))
		{
			if (await AlertsService.DisplayAlert(Gen.common_sure, Gen.checklistAdd_matterDeniedOrNoAddAnywayQuestion, Gen.common_yes, Gen.common_no) is false)
				return;
		}

		// Each new entry starts with a null count and PocetN true. Its name comes from the
		// snapshot language and cryptor.
		Items.Add(new ChecklistItemDto(_updatePocetSumAction)
		{
			LatkaId = Common.LongToIntSafely(zenrenex.Id),
			Nazev = zenrenex.GetFullNameByLang(Cryptor, Lang),
			Un = zenrenex.Un,
			P3a = zenrenex.P3a,
			P3b = zenrenex.P3b,
			P4 = zenrenex.P4,
			P15 = zenrenex.P15,
			Pocet = null,
			PocetN = true
		});
	}

	[RelayCommand]
	private void RemoveFromItems(ChecklistItemDto item)
		=> Items.Remove(item);

	private async Task LoadUiLanguage()
	{
		// The database reads run off the calling thread. The context is disposed when the lambda
		// ends.
		await Task.Run(() =>
		{
			using var context = DbHelper.GetContext();
			FishTitle = DbHelper.GetWord(context, "SRyba", "way-bill-item", Lang.ToString());
			// The word keys combine a fixed prefix with RuleType.C or RuleType.Text, so each rule
			// type reads its own entry.
			DeniedTitle = DbHelper.GetWord(context, $"STransportDeny{RuleType.C}", "main", Lang.ToString());
			NotTitle = DbHelper.GetWord(context, $"SNo{RuleType.Text}", "main", Lang.ToString());
		});
	}
}
