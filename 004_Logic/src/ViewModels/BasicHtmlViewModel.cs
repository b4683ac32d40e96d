/*
 * Displays an HTML string built from a template with optional CSS files and links. When changes
 * are allowed it also prepares a second variant with changes, and HtmlContent holds the variant
 * currently chosen. InitializeAsync builds the code. ToggleShowChangesAsync only records the
 * choice until that code exists, and it first runs a scroll-position callback the view can
 * register. Export and print work on an optional PDF path and use IsBusy to refuse overlapping
 * runs.
 */
using System.Diagnostics.CodeAnalysis;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using Logic.HelperModels;
using Logic.Helpers;
using Logic.Localization;
using Logic.Services.Abstractions;
using RuntimeTemplater.Models;
using RuntimeTemplater.Templates;

namespace Logic.ViewModels;

/// <summary>
/// A null flag means the view model's default: AllowPrint true, AddLinks and AllowShowChanges
/// false.
/// </summary>
public class BasicHtmlOptions
{
	public bool? AllowPrint { get; init; }
	public bool? AllowShowChanges { get; init; }
	public bool? AddLinks { get; init; }
	/// <summary>
	/// Starts empty, but an initializer may set null, which InitializeAsync tolerates.
	/// </summary>
	public List<string> CssFileNames { get; init; } = new();
	public string? ExportablePdfFilePath { get; init; }
}

public partial class BasicHtmlViewModel : BaseViewModel
{
	private readonly IFileHandler _fileHandler;
	private readonly string _content;
	private readonly bool _addLinks;
	private readonly List<string> _cssFileNames;
	/// <summary>
	/// Null until InitializeAsync runs.
	/// </summary>
	private HelperModels.Predpisy.HtmlCode _htmlCode;
	/// <summary>
	/// Kept even before the code is ready, so InitializeAsync picks the variant last requested.
	/// </summary>
	private bool _showChanges;
	private Func<Task>? _saveScrollPositionFunc;

	public bool AllowPrint { get; }
	public bool AllowShowChanges { get; }
	[ObservableProperty]
	private string? _htmlContent;
	public bool HasExportablePdfFile { get; }
	public string? ExportablePdfFilePath { get; }

	public BasicHtmlViewModel(string content, string title, BasicHtmlOptions options)
	{
		_fileHandler = DI.Resolve<IFileHandler>();
		Title = title;
		_content = content;
		_cssFileNames = options.CssFileNames;
		AllowPrint = options.AllowPrint ?? true;
		_addLinks = options.AddLinks ?? false;
		AllowShowChanges = options.AllowShowChanges ?? false;
		ExportablePdfFilePath = options.ExportablePdfFilePath;
		// For example, a path of "C:\docs\rules.pdf" gives true, and the export offers "rules" as
		// the file name.
		HasExportablePdfFile = options.ExportablePdfFilePath is not null;
	}

	/// <summary>
	/// AllowPrint and AddLinks stay null here, so printing is allowed and links are not added.
	/// </summary>
	public BasicHtmlViewModel(string content, string title, bool allowShowChanges, List<string> cssFileNames)
		: this(content, title, new BasicHtmlOptions { AllowShowChanges = allowShowChanges, CssFileNames = cssFileNames }) { }

	public BasicHtmlViewModel(string content, string title, bool allowShowChanges, bool addLinks, List<string> cssFileNames)
		: this(content, title, new BasicHtmlOptions { AllowShowChanges = allowShowChanges, AddLinks = addLinks, CssFileNames = cssFileNames }) { }

	[RelayCommand]
	private async Task LinkClickedAsync(string link)
	{
		var linkType = Common.GetBrowserLinkType(link);
		// Version and language are read at click time; the important flag is not passed.
		await CommunicatorService.SendMessage(new CommunicatorMessage(linkType, CurrentZenrenexVersion, CurrentLanguage, link));
	}

	public override async Task InitializeAsync()
	{
		var model = new SingleStringModel(_content);
		if (_cssFileNames is not null && _cssFileNames.Count > 0)
		{
			foreach (var css in _cssFileNames)
				model.AddCss(css);
		}

		var template = new SingleStringTemplate(model);
		var content = template.Transform();
		if (_addLinks)
			content = await LinkCreator.AddLinksAsync(content);

		// Without show-changes, only CodeWithoutChanges is filled.
		_htmlCode = AllowShowChanges
			? await ZenrenexTexts.PrepareHtmlCodeAsync(content)
			: new HelperModels.Predpisy.HtmlCode { CodeWithoutChanges = content };
		if (AllowShowChanges)
			HtmlContent = _showChanges ? _htmlCode?.CodeWithChanges : _htmlCode?.CodeWithoutChanges;
		else
			HtmlContent = _htmlCode?.CodeWithoutChanges;
	}

	[RelayCommand]
	private async Task ToggleShowChangesAsync(bool showChanges)
	{
		// Stored before the guards, so a toggle that arrives before initialization still counts.
		_showChanges = showChanges;
		if (_htmlCode is null)
			return;
		if (!_htmlCode.HasCode)
			return;

		// Awaited before HtmlContent changes, so the view can capture the position while the old
		// content is still shown.
		if (_saveScrollPositionFunc is not null)
			await _saveScrollPositionFunc();

		HtmlContent = showChanges ? _htmlCode.CodeWithChanges : _htmlCode.CodeWithoutChanges;
	}

	[RelayCommand]
	private async Task ExportPdfAsync()
	{
		if (ExportablePdfFilePath is null)
			return;
		// Prevents a second export or print from starting while one is running.
		if (IsBusy)
			return;

		IsBusy = true;

		var fileName = Path.GetFileNameWithoutExtension(ExportablePdfFilePath);
		// The file handler picks the destination; the callback copies the source PDF there.
		await _fileHandler.SavePdfAsync(new SaveFileOptions
		{
			FileNameWithoutExtension = fileName,
			Callback = (filePath) => CopyFileAsync(ExportablePdfFilePath, filePath),
			AskToOpen = true
		});

		IsBusy = false;
	}

	[RelayCommand]
	private async Task PrintPdfAsync()
	{
		if (ExportablePdfFilePath is null)
			return;
		if (IsBusy)
			return;

		IsBusy = true;
		// On failure the error is shown first, then the file is opened in the default program.
		var result = _fileHandler.PrintPdf(ExportablePdfFilePath);
		if (result.IsFailed)
		{
			//Nepodarilo se otevrit aplikaci vazanou na pdf soubor, tak ukazu chybovou hlasku a pokusim se nejakou aplikaci pro cteni pdf souboru otevrit
			await ResultErrorHandlerService.HandleAsync(result);
			_fileHandler.OpenFileWithDefaultProgram(ExportablePdfFilePath);
		}

		IsBusy = false;
	}

	public void SetupSaveScrollPosition(Func<Task> saveScrollPositionFunc)
		=> _saveScrollPositionFunc = saveScrollPositionFunc;

	private async Task CopyFileAsync(string sourceFilePath, string destFilePath)
	{
		try
		{
			// Overwrite is true, so an existing file at the destination is replaced. Any exception
			// is shown as an alert with its full text instead of propagating.
			File.Copy(sourceFilePath, destFilePath, true);
		}
		catch (Exception ex)
		{
			await AlertsService.DisplayError(Gen.common_error, ex.ToString(), Gen.common_ok);
		}
	}
}
