/*
 * Builds the localized text sections of a vehicle requirements page and handles its two commands.
 * The constructor sets IsBusy, so both commands are ignored until InitializeAsync has loaded every
 * section. Loading reads one database context on a background thread, joins several entries into
 * some sections and strips literal escape text through PrepareContent. OpenDetail navigates to a
 * detail page for a code, and Memu sends a chapter link message through the communicator.
 */
using System.Text.RegularExpressions;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using Data;
using Logic.HelperModels;
using Logic.Helpers;
using Logic.Services.Abstractions;
using Microsoft.Extensions.Logging;

namespace Logic.ViewModels;

public partial class PozNaKonstViewModel : BaseViewModel
{
	private readonly ILogger<PozNaKonstViewModel> _logger;
	private readonly INavigationService _navigator;
	private readonly ICommunicator<CommunicatorMessage> _communicator;
	private readonly ZenrenexVersion _version;
	private readonly LanguageCode _lang;

	[ObservableProperty]
	private string? _exIIContent;
	[ObservableProperty] 
	private string? _exIIIContent;
	[ObservableProperty] 
	private string? _flContent;
	[ObservableProperty] 
	private string? _atContent;
	[ObservableProperty] 
	private string? _oxContent;
	[ObservableProperty] 
	private bool _oxEnabled;
	[ObservableProperty] 
	private string? _memuContent;
	public PozNaKonstViewModel(ZenrenexVersion version)
	{
		IsBusy = true;
        _logger = DI.GetLogger<PozNaKonstViewModel>();
		_navigator = NavigatorService;
		_communicator = CommunicatorService;
		_version = version;
		// GenerateContent and both commands use this captured value rather than reading
		// CurrentLanguage again.
		_lang = CurrentLanguage;
	}
	public override async Task InitializeAsync()
    {
        await GenerateContent();
		IsBusy = false;
	}
    [RelayCommand]
	private async Task OpenDetail(string code)
	{
		// The busy flag blocks a second tap while navigation is awaited.
		if (IsBusy)
			return;
		IsBusy = true;
		await _navigator.PushTypCistVozViewAsync(_version, _lang, code);
		IsBusy = false;
	}
	[RelayCommand]
	private async Task Memu()
	{
		if (IsBusy)
			return;
		IsBusy = true;
		await _communicator.SendMessage(new CommunicatorMessage(BrowserLinkType.Kapitola, _version, _lang, "9.2.1.2", false));
		_logger.LogDebug("Sending message 9.2.1.2 as a Kapitola");
		IsBusy = false;
	}
	private async Task GenerateContent()
	{
		// All lookups share one context, which is disposed when the lambda ends, and the
		// observable properties are assigned from the worker thread.
		await Task.Run(() =>
		{
			// Version numbers below 2017 enable the OX section; 2017 and later disable it.
			OxEnabled = _version.Num < 2017;
			using var db = DbHelper.GetContext();
			Title = DbHelper.GetWord(db, "SMenuCarsReq", "main", _lang.ToString());
			ExIIContent = PrepareContent(DbHelper.GetWord(db, "SEXII", "main", _lang.ToString()));
			ExIIIContent = PrepareContent(DbHelper.GetWord(db, "SEXIII", "main", _lang.ToString()));
			// The four entries are joined with a blank line between each. A null entry
			// concatenates as empty text, so its blank lines remain.
			FlContent = PrepareContent(DbHelper.GetWord(db, "SFL1", "main", _lang.ToString()) + Environment.NewLine + Environment.NewLine +
			                           DbHelper.GetWord(db, "SFL2", "main", _lang.ToString()) + Environment.NewLine + Environment.NewLine +
									   DbHelper.GetWord(db, "SFL3", "main", _lang.ToString()) + Environment.NewLine + Environment.NewLine +
									   DbHelper.GetWord(db, "SFL4", "main", _lang.ToString()));
			AtContent = PrepareContent(DbHelper.GetWord(db, "SAT1", "main", _lang.ToString()) + Environment.NewLine + Environment.NewLine +
									   DbHelper.GetWord(db, "SAT2", "main", _lang.ToString()));
			OxContent = PrepareContent(DbHelper.GetWord(db, "SOX", "main", _lang.ToString()));
			MemuContent = PrepareContent(DbHelper.GetWord(db, "SMEMU", "main", _lang.ToString()));
		});
	}
	private string? PrepareContent(string? content)
	{
		if (string.IsNullOrEmpty(content))
			return content;
		// The verbatim pattern matches the literal text of doubled backslashes before r and n.
		// Stored escape text is removed, while real line breaks, including those added above,
		// remain.
		return Regex.Replace(content, @"\\\\r\\\\n", string.Empty);
	}
}
