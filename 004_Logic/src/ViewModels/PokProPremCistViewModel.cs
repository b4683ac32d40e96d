/*
 * Chooses and renders the HTML instructions for one tank code group. CreateCodeData builds four
 * entries, each pairing a predicate over code numbers with an HTML generator. InitializeAsync
 * selects the entry whose predicate accepts the constructor's code. Setting SelectedCode or
 * ViewAll afterwards regenerates the HTML in a fire-and-forget task whose errors go to
 * TaskErrorHandlerService. Generated HTML is stored both on the chosen entry and in HtmlContent.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using DarkHelpers;
using Logic.HelperModels;
using Logic.HelperModels.Dto;
using Logic.Helpers;
using Data;

namespace Logic.ViewModels;

public partial class PokProPremCistViewModel : BaseViewModel
{
	private readonly LanguageCode _lang;
	private readonly ZenrenexVersion _version;
	private readonly bool _m;
    private readonly int _code;
    private readonly string? _un;
    private CodeDto? _selectedCode;
	[ObservableProperty]
	private bool _viewAllEnabled;
	[ObservableProperty]
	private bool _changeCodeEnabled;
	public bool ViewAll
	{
		get => _viewAll;
		set
        {
            
            if (SetProperty(ref _viewAll, value))
            {
                ViewAllChangedAsync(value).SafeFireAndForget(TaskErrorHandlerService, false);
			}
		}
	}

	public CodeDto? SelectedCode
    {
		get => _selectedCode;
        set
        {
            if (SetProperty(ref _selectedCode, value))
            {
                SelectedCodeChangedAsync(value).SafeFireAndForget(TaskErrorHandlerService, false);
            }
        }
    }

	[ObservableProperty]
	private string? _htmlContent;
	/// <summary>
	/// Starts true; the page-only constructor sets it to false before any code is selected, so that
	/// first change generates nothing.
	/// </summary>
	private bool _viewAll = true;
	public PokProPremCistViewModel(ZenrenexVersion version, LanguageCode lang, int code, bool changeCodeEnabled)//: all items
	{
		_code = code;
		_changeCodeEnabled = changeCodeEnabled;
		_version = version;
		_lang = lang;
        CreateCodeData();
    }
    /// <summary>
    /// The chained constructor runs first and fills Codes, and _un and _m are assigned afterwards.
    /// This still works because the T1-T22 generator reads _m and ViewAll only when it is invoked,
    /// not when it is created.
    /// </summary>
    public PokProPremCistViewModel(ZenrenexVersion version, LanguageCode lang, int code, string un, bool m, bool changeCodeEnabled): this(version, lang, code, changeCodeEnabled)//page only
	{
		_un = un;
		_m = m;
		ViewAll = false;
		ViewAllEnabled = true;
	}
	public List<CodeDto> Codes { get; } = new List<CodeDto>();
	public override Task InitializeAsync()
    {
        using (var db = DbHelper.GetContext())
		{
			Title = DbHelper.GetWord(db, "STitle", "instructions-for-movable-tanks", _lang.ToString());
		}
        // A code that no predicate accepts, such as 24 or -1, falls back to the first entry,
        // T1-T22.
        var prem = Codes.FirstOrDefault(a => a.ContainsCode(_code));
		SelectedCode = prem ?? Codes.FirstOrDefault();
        return Task.CompletedTask;
    }
	[RelayCommand]
    private async Task LinkClicked(string link)
    {
        await LinkClickedAsync(link, CommunicatorService, _version, _lang, false);
    }

	void CreateCodeData()
    {
        Codes.Clear();
        Codes.Add(new CodeDto 
		{
			ContainsCode = (number) => number is >= 0 and <= 22,
			DisplayName = "T1-T22",
			HtmlContentGenerator = () => HtmlTemplateCreator.CreateTankCodeLessThanT23(_code, _version, _lang, _m, ViewAll),
			SupportsViewAll = true
		});
        Codes.Add(new CodeDto 
		{
			ContainsCode = (number) => number == 23,
			DisplayName = "T23",
			HtmlContentGenerator = () => HtmlTemplateCreator.CreateTankT23(_version, _lang),
			SupportsViewAll = false
		});
        Codes.Add(new CodeDto 
		{
			ContainsCode = (number) => number == 50,
			DisplayName = "T50",
			HtmlContentGenerator = () => HtmlTemplateCreator.CreateTankT50(_version, _lang),
			SupportsViewAll = false
		});
        Codes.Add(new CodeDto 
		{
			ContainsCode = (number) => number == 75,
			DisplayName = "T75",
			HtmlContentGenerator = () => HtmlTemplateCreator.CreateTankT75(_version, _lang),
			SupportsViewAll = false
		});
    }
    async Task ViewAllChangedAsync(bool viewAll)
    {
        // A change that arrives while a generation is running is dropped rather than queued, so
        // the shown HTML can lag behind the latest selection.
        if (IsBusy)
            return;
        IsBusy = true;

        // Only the T1-T22 generator reads ViewAll, yet toggling it regenerates whichever entry is
        // selected.
        if (SelectedCode is not null)
        {
            await GenereateContent(SelectedCode);
        }

        IsBusy = false;
    }
    async Task SelectedCodeChangedAsync(CodeDto? newSelectedCode)
    {
        if (IsBusy)
            return;
        IsBusy = true;

        if (newSelectedCode is not null)
        {
            await GenereateContent(newSelectedCode);
        }
        
        IsBusy = false;
    }
    Task GenereateContent(CodeDto code)
    {
        // A null generator leaves both the entry's HtmlContent and the page's HtmlContent null.
        code.HtmlContent = code.HtmlContentGenerator?.Invoke();
        HtmlContent = code.HtmlContent;
        return Task.CompletedTask;
    }
}
