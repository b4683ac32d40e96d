/*
 * Shows an HTML list of T411196 rows with their texts in the current language. The list holds
 * either only the row whose Un was given to the constructor or every row of the version.
 * InitializeAsync sets the title and renders the filtered list; flipping ViewAll renders the other
 * one. Each list is built on a worker thread the first time it is needed and cached in its own
 * field, so switching back and forth reuses the stored HTML.
 */
using Data;
using Data.Contexts;
using Data.Models;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using Logic.HelperModels;
using Logic.Services.Abstractions;
using Microsoft.EntityFrameworkCore;
using RuntimeTemplater.Dtos;
using RuntimeTemplater.Models;
using RuntimeTemplater.Templates;
using DarkHelpers;
using Logic.Helpers;
using Logic.HelperModels.Dto;

namespace Logic.ViewModels;

public partial class StandardKapalinaViewModel : BaseViewModel
{
	private readonly ICommunicator<CommunicatorMessage> _communicator;
	private readonly ICryptor _cryptor;
	private readonly ZenrenexVersion _version;
	private readonly LanguageCode _lang;
	private readonly string _un;
	[ObservableProperty] private string _htmlContent;
	/// <summary>
	/// Cached HTML for the filtered list and the full list; an empty value means that list has not
	/// been built yet.
	/// </summary>
	private string _notAllContent;
	private string _allContent;
	private bool _viewAll;
	public bool ViewAll
	{
		get => _viewAll;
		set
		{
			// Only a real change starts a regeneration, run fire-and-forget with failures passed
			// to TaskErrorHandlerService.
			if (SetProperty(ref _viewAll, value))
			{
				ViewAllChanged(value).SafeFireAndForget(TaskErrorHandlerService, false);
			}
		}
	}

	public StandardKapalinaViewModel(ZenrenexVersion version, string un)
	{
		_communicator = CommunicatorService;
		_cryptor = CryptorService;
		_version = version;
		_lang = CurrentLanguage;
		_un = un;
	}

	public override async Task InitializeAsync()
	{
		using var context = DbHelper.GetContext()!;
		Title = context.GetWord("STitle", "ass-list", _lang.ToString());
		await GetStandardKapalina();
	}

	[RelayCommand]
	private async Task LinkClicked(string link)
	{
		await LinkClickedAsync(link, _communicator, _version, _lang, false);
	}

	private async Task ViewAllChanged(bool viewAll)
	{
		await GetStandardKapalina();
	}

	private async Task GetStandardKapalina()
	{
		// While a build is running, further calls return at once without changing HtmlContent.
		if (IsBusy) return;
		IsBusy = true;
		if (ViewAll)
		{
			if (string.IsNullOrEmpty(_allContent))
			{
				_allContent = await GenerateStandardKapalinaAsync(ViewAll);
			}

			HtmlContent = _allContent;
		}
		else
		{
			if (string.IsNullOrEmpty(_notAllContent))
			{
				_notAllContent = await GenerateStandardKapalinaAsync(ViewAll);
			}

			HtmlContent = _notAllContent;
		}

		IsBusy = false;
	}

	private async Task<string> GenerateStandardKapalinaAsync(bool viewAll)
	{
		return await Task.Run(() => GenerateStandardKapalina(viewAll));
	}

	private string GenerateStandardKapalina(bool viewAll)
	{
		var model = new StandardKapalinaModel();
		using var context = DbHelper.GetContext();
		model.UnTitle = context.GetWord("SUN", "ass-list", _lang.ToString());
		model.NameTitle = context.GetWord("SName", "ass-list", _lang.ToString());
		model.DescTitle = context.GetWord("SDesc", "ass-list", _lang.ToString());
		model.ClassTitle = context.GetWord("SClass", "main", _lang.ToString());
		model.ClassCodeTitle = context.GetWord("SClassCode", "main", _lang.ToString());
		model.CaseClassTitle = context.GetWord("SCaseClass", "main", _lang.ToString());
		model.SolidTitle = context.GetWord("SSolid", "ass-list", _lang.ToString());

		DbSet<T411196> zenrenex = context.T411196;
		DbSet<T411196Texty> texty = context.T411196Texty;
		// The inner join on Id is filtered to this version code and language, so rows with no text
		// in that language are left out.
		var q = zenrenex.Join(texty,
				a => a.Id,
				t => t.T411196Id,
				(a, t) => new { a, t })
			.Where(h => h.a.Version == _version.Code && h.t.Lang == _lang.ToString())
			.Select(h => new StandardKapalinaDto
			{
				Un = h.a.Un,
				Name = h.t.Text,
				Desc = h.a.Pozn,
				Class = h.a.Trida,
				ClassCode = h.a.KlasKod,
				CaseClass = h.a.ObalSkup,
				Solid = h.a.StanKap
			});
		// The Un filter is added before ToList, so it runs as part of the database query.
		if (!viewAll) q = q.Where(a => a.Un == _un);
		model.Items = q.ToList();

		foreach (var item in model.Items)
		{
			// Names come back encrypted and are decrypted here; Desc and Solid hold word keys that
			// are resolved to HTML in the ass-list group, and empty keys stay empty strings.
			item.Name = _cryptor.Decrypt(item.Name);
			item.Desc = string.IsNullOrEmpty(item.Desc) ? "" : context.GetHtmlWord(item.Desc, "ass-list", _lang.ToString());
			item.Solid = string.IsNullOrEmpty(item.Solid)
				? ""
				: context.GetHtmlWord(item.Solid, "ass-list", _lang.ToString());
		}

		// The footer text is looked up first and then given links by LinkCreator.
		model.AssList = context.GetWord("SAssListAdd", "main", _lang.ToString());
		model.AssList = LinkCreator.AddLinks(model.AssList, null);

		var transform = new StandardKapalinaTemplate(model).Transform();

		return transform;
	}
}
