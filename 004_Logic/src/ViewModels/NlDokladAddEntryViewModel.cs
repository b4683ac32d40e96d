/*
 * Lets the user attach one entry from a fixed catalogue, plus a language, to an existing NlItems
 * row and write the choice back to the database. InitializeAsync runs its loaders in a set order:
 * UI captions, then the language list, then the entry catalogue with localized titles, and last
 * the selection restored from the item's stored Text and TextLang. The restore step searches both
 * Entries and Languages, so it only works once both are filled. SaveAsync copies the selected
 * entry's Code and Handling and the selected language code onto the item and updates that row
 * through a new context.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using Data;
using Data.Contexts;
using Data.Models;
using DarkHelpers;
using Logic.Helpers;
using Logic.HelperModels;
using Microsoft.EntityFrameworkCore;

namespace Logic.ViewModels;

public partial class NlDokladAddEntryViewModel : BaseViewModel
{
	/// <summary>
	/// The row being edited, supplied by the caller; SaveAsync changes its Text fields in place and
	/// then attaches it to a new context for the update.
	/// </summary>
	private readonly NlItems _item;

	[ObservableProperty]
	Entry? _selectedEntry;

	[ObservableProperty]
	Language? _selectedLang;

	/// <summary>
	/// Filled by CreateEntries; its first element is always the uncategorized "SEntryNoEntry"
	/// choice, which LoadExistingEntry falls back to.
	/// </summary>
	public DarkObservableCollection<Entry> Entries { get; set; } = [];
	public DarkObservableCollection<Language> Languages { get; set; } = [];

	[ObservableProperty]
	string? _entryTitle;

	[ObservableProperty]
	string? _entryLangTitle;
	public NlDokladAddEntryViewModel(NlItems item)
	{
		_item = item;
	}

	protected override Config.PellaToVersion[] GetSupportedVersions()
	{
		return Config.VersionsSupportedByFeature.TransportDocument;
	}

	public override async Task InitializeAsync()
	{
		IsBusy = true;
		await LoadUiLanguage();
		await LoadLanguages();
		await CreateEntries();
		// Runs last because it looks up both Entries and Languages; run earlier, it would find
		// nothing and leave the selections at their defaults.
		await LoadExistingEntry();
		IsBusy = false;
	}

	[RelayCommand]
	async Task SaveAsync()
	{
		IsBusy = true;
		await Task.Run(()
		               =>
		               {
			               // A null SelectedEntry sets Text, TextNad and TextLang to null
			               // together.
			               _item.Text    = SelectedEntry?.Code;
			               // Handling is stored as the enum member name, so EntryHandling.Note is
			               // saved as "Note".
			               _item.TextNad = SelectedEntry?.Handling.ToString();
			               // A language is saved only alongside an entry; with no entry, TextLang
			               // is cleared even when a language is selected.
			               _item.TextLang = SelectedEntry is null
				                                ? null
				                                : SelectedLang?.Code.ToString();
			               using var db = DbHelper.GetContext();
			               // Update marks the detached item as modified in the new context, so
			               // SaveChanges writes all of its columns, not only the three set above.
			               db.NlItems.Update(_item);
			               db.SaveChanges();
		               });
		IsBusy = false;
	}

	private Task LoadLanguages()
	{
		var res = Languager.Create(CurrentLanguage, [CurrentLanguage]);
		// SystemDefault is filtered out, so it never appears as a choice.
		Languages.AddRange(res.AllLanguages.Where(a => a.Code != LanguageCode.SystemDefault));
		// Preselects the current UI language, or null if that language is not in the filtered
		// list.
		SelectedLang = Languages.FirstOrDefault(a => a.Code == CurrentLanguage);
		return Task.CompletedTask;
	}

	private Task LoadExistingEntry()
	{
		// Matches the stored Text against entry codes; a null or unknown code finds nothing and
		// falls through to the first entry.
		SelectedEntry = Entries.FirstOrDefault(a => a.Code == _item.Text);
		SelectedEntry ??= Entries.FirstOrDefault();
		// The stored TextLang is compared with the enum name of each language code; if nothing
		// matches, the preselection from LoadLanguages is kept.
		SelectedLang = Languages.FirstOrDefault(a => a.Code.ToString() == _item.TextLang) ?? SelectedLang;
		return Task.CompletedTask;
	}

	/// <summary>
	/// Builds the catalogue of 47 entries: the uncategorized "no entry", 16 empty, 9 transport, 9
	/// other, 3 class 1, 2 class 2, 6 class 4152 and 1 class 7. It looks up every title in the
	/// "way-bill" words for the current language and appends the entries to Entries without
	/// clearing it first.
	/// </summary>
	public async Task CreateEntries()
	{
		await Task.Run(()
		               =>
		               {
			               var catEmpty = new EntryCategory
			               {
				               Code = "SEntryCatEmpty"
			               };

			               var catTransport = new EntryCategory
			               {
				               Code = "SEntryCatTransport"
			               };

			               var catOther = new EntryCategory
			               {
				               Code = "SEntryCatOther"
			               };

			               var catCls1 = new EntryCategory
			               {
				               Code = "SEntryCatClass1"
			               };

			               var catCls2 = new EntryCategory
			               {
				               Code = "SEntryCatClass2"
			               };

			               var catCls4152 = new EntryCategory
			               {
				               Code = "SEntryCatClass4152"
			               };

			               var catCls7 = new EntryCategory
			               {
				               Code = "SEntryCatClass7"
			               };

			               List<Entry> entries =
			               [
				               new()
				               {
					               // A null Category groups this choice under no heading.
					               Category = null,
					               Code     = "SEntryNoEntry",
					               Handling = EntryHandling.None
				               }
			               ];

			               for (var i = 1; i <= 16; i++)
			               {
				               // Only empty entries 11 through 14 get UnType and all others get
				               // Always; for example, i = 12 gives UnType and i = 15 gives Always.
				               var handeling = (i>=11 && i<=14
					                                ? EntryHandling.UnType
					                                : EntryHandling.Always);

				               entries.Add(new Entry
				               {
					               Category = catEmpty,
					               Code     = $"SEntryEmpty{i}",
					               Handling = handeling
				               });
			               }

			               for (var i = 1; i <= 9; i++)
			               {
				               entries.Add(new Entry
				               {
					               Category = catTransport,
					               Code     = $"SEntryTransport{i}",
					               Handling = EntryHandling.Note
				               });
			               }

			               // The "other" entries have different handling modes, so each is added
			               // by hand instead of in a loop.
			               entries.Add(new Entry
			               {
				               Category = catOther,
				               Code     = "SEntryOther1",
				               Handling = EntryHandling.Note
			               });

			               entries.Add(new Entry
			               {
				               Category = catOther,
				               Code     = "SEntryOther2",
				               Handling = EntryHandling.Note
			               });

			               entries.Add(new Entry
			               {
				               Category = catOther,
				               Code     = "SEntryOther3",
				               Handling = EntryHandling.BetweenUnAndName
			               });

			               entries.Add(new Entry
			               {
				               Category = catOther,
				               Code     = "SEntryOther4",
				               Handling = EntryHandling.SecondLine
			               });

			               entries.Add(new Entry
			               {
				               Category = catOther,
				               Code     = "SEntryOther5",
				               Handling = EntryHandling.BetweenUnAndName
			               });

			               entries.Add(new Entry
			               {
				               Category = catOther,
				               Code     = "SEntryOther6",
				               Handling = EntryHandling.Note
			               });

			               entries.Add(new Entry
			               {
				               Category = catOther,
				               Code     = "SEntryOther7",
				               Handling = EntryHandling.Note
			               });

			               entries.Add(new Entry
			               {
				               Category = catOther,
				               Code     = "SEntryOther8",
				               Handling = EntryHandling.SecondLine
			               });

			               entries.Add(new Entry
			               {
				               Category = catOther,
				               Code     = "SEntryOther9",
				               Handling = EntryHandling.SecondLine
			               });

			               // The class number and the index are joined with no separator, so class
			               // 1 with i = 3 gives "SEntryClass13", and class 4152 with i = 2 gives
			               // "SEntryClass41522".
			               for (var i = 1; i <= 3; i++)
			               {
				               entries.Add(new Entry
				               {
					               Category = catCls1,
					               Code     = $"SEntryClass1{i}",
					               Handling = EntryHandling.Note
				               });
			               }

			               for (var i = 1; i <= 2; i++)
			               {
				               entries.Add(new Entry
				               {
					               Category = catCls2,
					               Code     = $"SEntryClass2{i}",
					               Handling = EntryHandling.Note
				               });
			               }

			               for (var i = 1; i <= 6; i++)
			               {
				               entries.Add(new Entry
				               {
					               Category = catCls4152,
					               Code     = $"SEntryClass4152{i}",
					               Handling = EntryHandling.Note
				               });
			               }

			               entries.Add(new Entry
			               {
				               Category = catCls7,
				               Code     = "SEntryClass71",
				               Handling = EntryHandling.Note
			               });

			               var lang = CurrentLanguage;
			               // The entries hold references to these same category objects, so one
			               // title set per category is seen by every entry in it.
			               EntryCategory[] categories =
			               [
				               catEmpty,
				               catTransport,
				               catOther,
				               catCls1,
				               catCls2,
				               catCls4152,
				               catCls7
			               ];

			               // One context serves all category and entry title lookups.
			               using (var db = DbHelper.GetContext())
			               {
				               foreach (var category in categories)
				               {
					               category.Title = DbHelper.GetWord(db, category.Code, "way-bill", lang.ToString());
				               }

				               foreach (var entry in entries)
				               {
					               entry.Title = DbHelper.GetWord(db, entry.Code, "way-bill", lang.ToString());
				               }
			               }

			               // Runs inside the Task.Run delegate, so the collection is filled from a
			               // worker thread.
			               Entries.AddRange(entries);
		               });
	}
	/// <summary>
	/// Fetches the window title and the two field labels from the "way-bill" words for the current
	/// language.
	/// </summary>
	private async Task LoadUiLanguage()
	{
		await Task.Run(()
		               =>
		               {
			               using var db = DbHelper.GetContext();
			               var lang = CurrentLanguage;
			               Title           = DbHelper.GetWord(db, "SZapisyTitle", "way-bill", lang.ToString());
			               EntryTitle      = DbHelper.GetWord(db, "SZapisyLabel", "way-bill", lang.ToString());
			               EntryLangTitle  = DbHelper.GetWord(db, "SZapisyLang", "way-bill", lang.ToString());
		               });
	}
}
