/*
 * Lists transport documents (Nl rows) with sender and recipient names, lets the user add, edit or
 * delete them, and exports either the document or its CMR form by printing, preview, PDF or DOCX.
 * The list is filled by ReloadAsync, which runs LoadDoklady on a worker thread. ReloadAsync is
 * called on initialize, when ViewArchived changes, and as the callback after the add or edit page.
 * Each export command takes SelectedDoklad, loads the full row into a new NlDokladViewModel and
 * hands the work to it while IsBusy is set. Each database operation opens and disposes its own
 * context.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using DarkHelpers;
using Logic.Localization;
using Microsoft.Extensions.Logging;
using Logic.HelperModels;
using Logic.Services;
using Logic.Services.Abstractions;
using Logic.Extensions;
using Logic.Helpers;
using Logic.HelperModels.Dto;
using CommunityToolkit.Mvvm.Input;

namespace Logic.ViewModels;

public partial class NlDokladyViewModel : BaseViewModel
{
	private readonly ILogger<NlDokladyViewModel> _logger;
	private readonly INavigationService _navigator;
	
	/// <summary>
	/// Changing this reloads the list through OnViewArchivedChanged.
	/// </summary>
	[ObservableProperty]
	bool _viewArchived = false;

	/// <summary>
	/// Cleared and refilled on each reload, but a delete removes its entry here without reloading.
	/// </summary>
	public DarkObservableCollection<NaklDokladDto> Doklady { get; set; } = new();

	[ObservableProperty]
	NaklDokladDto? _selectedDoklad;


	public NlDokladyViewModel()
	{
		_logger = DI.GetLogger<NlDokladyViewModel>();
		_navigator = NavigatorService;
	}

	protected override Config.PellaToVersion[] GetSupportedVersions()
	{
		return Config.VersionsSupportedByFeature.TransportDocument;
	}

	public override async Task InitializeAsync()
	{
		await ReloadAsync();
	}

	/// <summary>
	/// The reload is not awaited so the setter does not block, and errors from it go to
	/// TaskErrorHandlerService.
	/// </summary>
	partial void OnViewArchivedChanged( bool value ) => ReloadAsync().SafeFireAndForget( TaskErrorHandlerService );

	public async Task ReloadAsync()
	{
		await Task.Run(LoadDoklady);
	}

	private void LoadDoklady()
	{
		// The collection is cleared before the query runs, so it stays empty until the query
		// finishes.
		Doklady.Clear();
		var doklady = GetDoklady( ViewArchived );
		Doklady.AddRange(doklady);
	}

	/// <summary>
	/// Highest Id first. Without viewArchived only rows with Archiv "0" or unset are listed (new
	/// documents leave Archiv unset).
	/// </summary>
	private List<NaklDokladDto> GetDoklady( bool viewArchived )
	{
		using var db = Data.DbHelper.GetContext();
		// Sender and recipient names come from NlAdresy subqueries by id, and a missing address
		// gives null. The DTO's Archiv flag is true for any value other than null or "0".
		return db.Nl
			.Where( a => viewArchived || a.Archiv == "0" || a.Archiv == null )
			.OrderByDescending( a => a.Id )
			.Select( a => new NaklDokladDto
			{
				Id = a.Id,
				Cislo = a.Cislo,
				Odesilatel = db.NlAdresy.Where( n => n.Id == a.OdesilatelId ).Select( n => n.Nazev ).FirstOrDefault(),
				Prijemce = db.NlAdresy.Where( n => n.Id == a.PrijemceId ).Select( n => n.Nazev ).FirstOrDefault(),
				Archiv = a.Archiv != null && a.Archiv != "0"
			} )
			.ToList();
	}

	[RelayCommand]
	private async Task AddDoklad()
	{
		// The callback reloads the list once the detail page has finished.
		await _navigator.PushNlDokladAsync( async () => { await ReloadAsync(); } );
	}

	[RelayCommand]
	private async Task EditDoklad( NaklDokladDto doklad )
	{
		using var db = Data.DbHelper.GetContext();
		// The DTO holds only summary fields, so the full Nl row is fetched for the detail page. A
		// row that no longer exists is logged and nothing opens.
		var nlItem = db.Nl.FirstOrDefault( a => a.Id == doklad.Id );
		if( nlItem is null )
		{
			_logger.LogError( "Nl not found, Id: {Id}", doklad.Id );
			return;
		}
		await _navigator.PushNlDokladAsync( async () => { await ReloadAsync(); }, nlItem);
	}

	[RelayCommand]
	private async Task RemoveDoklad( NaklDokladDto doklad )
	{
		bool submit = await AlertsService.DisplayAlert(
			Gen.common_delete,
			Gen.common_DoYouWantToDeleteThisItem,
			Gen.common_yes,
			Gen.common_no
		);
		if( !submit )
			return;

		using var db = Data.DbHelper.GetContext();
		var nlItem = db.Nl.FirstOrDefault( a => a.Id == doklad.Id );

		if( nlItem is null )
		{
			_logger.LogError( "Nl not found, Id: {Id}", doklad.Id );
			return;
		}
		// Item rows are removed with their document in the same SaveChanges call, so no items are
		// left pointing at a deleted document.
		db.NlItems.RemoveRange(db.NlItems.Where(a=>a.NlId == nlItem.Id));
		db.Nl.Remove( nlItem );
		db.SaveChanges();
		// Only the in-memory entry is dropped, and the list is not queried again.
		Doklady.Remove( doklad );
	}

	/// <summary>
	/// The context is disposed before the child view model uses the row, so the child gets a
	/// detached entity. If the row no longer exists, null is passed on.
	/// </summary>
	async Task<NlDokladViewModel> PrepareChildViewModel( NaklDokladDto nlDto )
	{
		Data.Models.Nl? nl;
		using( var db = Data.DbHelper.GetContext() )
		{
			nl = db.Nl.FirstOrDefault( a => a.Id == nlDto.Id );
		}

		var vm = new NlDokladViewModel( null, nl );
		await vm.InitializeAsync();
		return vm;
	}

	[RelayCommand]
	private async Task DokladPrintAsync()
	{
		// These commands act on the selected row rather than on a command parameter. With nothing
		// selected, they log an error and return.
		if( SelectedDoklad is null )
		{
			_logger.LogError( "SelectedDoklad is null" );
			return;
		}
		IsBusy = true;
		try
		{
			var vm = await PrepareChildViewModel( SelectedDoklad );
			await vm.PrintAsync();
		}
		finally
		{
			// The finally block clears IsBusy even when preparing or exporting throws.
			IsBusy = false;
		}
	}

	[RelayCommand]
	private async Task DokladPrintPreviewAsync()
	{
		if( SelectedDoklad is null )
		{
			_logger.LogError( "SelectedDoklad is null" );
			return;
		}
		IsBusy = true;
		try
		{
			var vm = await PrepareChildViewModel( SelectedDoklad );
			await vm.PrintPreviewAsync();
		}
		finally
		{
			IsBusy = false;
		}
	}

	[RelayCommand]
	private async Task DokladPdfAsync()
	{
		if( SelectedDoklad is null )
		{
			_logger.LogError( "SelectedDoklad is null" );
			return;
		}
		IsBusy = true;
		try
		{
			var vm = await PrepareChildViewModel( SelectedDoklad );
			await vm.ExportPdfAsync();
		}
		finally
		{
			IsBusy = false;
		}
	}

	[RelayCommand]
	private async Task DokladDocxAsync()
	{
		if( SelectedDoklad is null )
		{
			_logger.LogError( "SelectedDoklad is null" );
			return;
		}
		IsBusy = true;
		try
		{
			var vm = await PrepareChildViewModel( SelectedDoklad );
			await vm.ExportDocxAsync();
		}
		finally
		{
			IsBusy = false;
		}
	}

	/// <summary>
	/// The CMR commands repeat the document pattern but call the child's CMR print and export
	/// methods.
	/// </summary>
	[RelayCommand]
	private async Task CmrPrintAsync()
	{
		if( SelectedDoklad is null )
		{
			_logger.LogError( "SelectedDoklad is null" );
			return;
		}
		IsBusy = true;
		try
		{
			var vm = await PrepareChildViewModel( SelectedDoklad );
			await vm.CmrPrintAsync();
		}
		finally
		{
			IsBusy = false;
		}
	}

	[RelayCommand]
	private async Task CmrPrintPreviewAsync()
	{
		if( SelectedDoklad is null )
		{
			_logger.LogError( "SelectedDoklad is null" );
			return;
		}
		IsBusy = true;
		try
		{
			var vm = await PrepareChildViewModel( SelectedDoklad );
			await vm.CmrPrintPreviewAsync();
		}
		finally
		{
			IsBusy = false;
		}
	}

	[RelayCommand]
	private async Task CmrPdfAsync()
	{
		if( SelectedDoklad is null )
		{
			_logger.LogError( "SelectedDoklad is null" );
			return;
		}
		IsBusy = true;
		try
		{
			var vm = await PrepareChildViewModel( SelectedDoklad );
			await vm.CmrExportPdfAsync();
		}
		finally
		{
			IsBusy = false;
		}
	}

	[RelayCommand]
	private async Task CmrDocxAsync()
	{
		if( SelectedDoklad is null )
		{
			_logger.LogError( "SelectedDoklad is null" );
			return;
		}
		IsBusy = true;
		try
		{
			var vm = await PrepareChildViewModel( SelectedDoklad );
			await vm.CmrExportDocxAsync();
		}
		finally
		{
			IsBusy = false;
		}
	}
}
