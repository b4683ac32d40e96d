/*
 * Adds the given item as a new NlItems row under an Nl document, which is either picked from a
 * list or created from a typed number. InitializeAsync loads the captions, presets IsDangerous
 * from the item's Ryba flag and fills Doklady with every Nl row. A change to SelectedDoklad or
 * NewDokladCislo reruns Validate, which picks between the two modes and sets Validated. SaveAsync
 * inserts a new document first when one is needed, so that its Id exists before the item row that
 * refers to it is inserted.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using Data;
using Data.Contexts;
using Data.Models;
using DarkHelpers;
using Logic.Extensions;
using Logic.Helpers;
using Microsoft.EntityFrameworkCore;

namespace Logic.ViewModels;

public partial class NlDokladAddExistingViewModel : BaseViewModel
{
	/// <summary>
	/// May be null; the saved row then carries only NlId.
	/// </summary>
	private readonly DecryptableZenrenex _matter;

	public DarkObservableCollection<Nl> Doklady { get; set; } = [];

	[ObservableProperty]
	Nl? _selectedDoklad;

	[ObservableProperty]
	string? _newDokladCislo;

	[ObservableProperty]
	bool _isDangerous;

	[ObservableProperty]
	bool _createNewDoklad = true;

	[ObservableProperty]
	bool _validated;

	[ObservableProperty]
	string? _existingDokladTitle;

	[ObservableProperty]
	string? _newDokladTitle;

	[ObservableProperty]
	string? _isDangerousTitle;

	public NlDokladAddExistingViewModel(DecryptableZenrenex matter)
	{
		_matter = matter;
	}

	protected override Config.PellaToVersion[] GetSupportedVersions()
	{
		return Config.VersionsSupportedByFeature.TransportDocument;
	}

	public override async Task InitializeAsync()
	{
		IsBusy = true;
		await LoadUiLanguage();
		// The user can still change the preset before saving.
		IsDangerous = _matter?.Ryba ?? false;
		await LoadDokladyAsync();
		IsBusy = false;
	}

	[RelayCommand]
	async Task SaveAsync()
	{
		IsBusy = true;

		await Task.Run(()
		               =>
		               {
			               Nl doklad;

			               // The new Nl is saved in its own context, and its generated Id is read
			               // from doklad after SaveChanges.
			               if (CreateNewDoklad)
			               {
				               doklad = new Nl
				               {
					               Cislo = NewDokladCislo!
				               };

				               using var db = DbHelper.GetContext();
				               db.Nl.Add(doklad);
				               db.SaveChanges();
			               }
			               else
			               {
				               // Validate sets CreateNewDoklad to false only when SelectedDoklad
				               // is non-null, so this branch has a selection.
				               doklad = SelectedDoklad!;
			               }

			               var entry = new NlItems
			               {
				               NlId = doklad.Id
			               };

			               if (_matter is not null)
			               {
				               entry.LatkaId = Common.LongToIntSafely(_matter.Id);
				               entry.Nazev   = _matter.GetFullNameByLang(CryptorService, CurrentLanguage);
				               entry.Ryba    = IsDangerous;
			               }

			               using var db2 = DbHelper.GetContext();
			               db2.NlItems.Add(entry);
			               db2.SaveChanges();
		               });
		IsBusy = false;
	}

	private async Task LoadDokladyAsync()
	{
		await Task.Run(()
		               =>
		               {
			               using var db   = DbHelper.GetContext();
			               // Loads every Nl row with no filter or ordering.
			               var       list = db.Nl.ToList();
			               Doklady.AddRange(list);
		               });
	}

	private void Validate()
	{
		// Having no selection means a new document will be created. With SelectedDoklad null and
		// NewDokladCislo empty, Validated is false. With any document selected, Validated is true
		// whatever number was typed.
		CreateNewDoklad = SelectedDoklad is null;
		Validated       = !CreateNewDoklad || !string.IsNullOrEmpty(NewDokladCislo);
	}

	private async Task LoadUiLanguage()
	{
		await Task.Run(()
		               =>
		               {
			               var lang = CurrentLanguage;
			               using var db = DbHelper.GetContext();
			               Title               = DbHelper.GetWord(db, "STitle", "way-bill", lang.ToString());
			               ExistingDokladTitle = DbHelper.GetWord(db, "SWayBillList", "way-bill", lang.ToString());
			               NewDokladTitle      = DbHelper.GetWord(db, "SWayBillNumber", "way-bill", lang.ToString());
			               IsDangerousTitle    = DbHelper.GetWord(db, "SRyba", "way-bill-item", lang.ToString());
		               });
	}

	partial void OnSelectedDokladChanged(Nl? value)
	{
		Validate();
	}

	partial void OnNewDokladCisloChanged(string? value)
	{
		Validate();
	}
}
