/*
 * Builds a localized title and an HTML page for one entry picked by the id and un strings, and
 * forwards clicked links as messages. InitializeAsync looks up the title, then builds the HTML
 * synchronously and returns a completed task. The HTML comes from the template creator, then
 * passes through the link creator before being exposed as HtmlContent. Toggling ViewAll rebuilds
 * the whole page with a fresh database context.
 */
using System.Threading.Tasks;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using Data;
using Logic.HelperModels;
using Logic.Helpers;
using Logic.Services.Abstractions;

namespace Logic.ViewModels;

public partial class OmezMnozViewModel : BaseViewModel
{
    private readonly string _id;
    private readonly string _un;
    private readonly ICommunicator<CommunicatorMessage> _communicator;
    private readonly ZenrenexVersion _version;
    private readonly LanguageCode _lang;

    [ObservableProperty] private bool _viewAll;
    [ObservableProperty] private string? _htmlContent;

    public OmezMnozViewModel(ZenrenexVersion version, LanguageCode lang, string id, string un)
    {
        _id = id;
        _un = un;
        _communicator = CommunicatorService;
        _version = version;
        _lang = lang;
    }

    [RelayCommand]
    private async Task LinkClicked(string link)
    {
        var type = Common.GetBrowserLinkType(link);
        // The link type is worked out from the link text itself; version and language are the
        // values fixed at construction.
        await _communicator.SendMessage(new CommunicatorMessage(type, _version, _lang, link, false));
    }

    public override Task InitializeAsync()
    {
        using (var context = DbHelper.GetContext())
        {
            Title = DbHelper.GetWord(context, "STitle", "limit-quantity", _lang.ToString());
        }

        GetOmezMnoz();

        return Task.CompletedTask;
    }

    private void GetOmezMnoz()
    {
        using var context = DbHelper.GetContext();
        var htmlContent = HtmlTemplateCreator.CreateOmezMnoz(context, _id, _un, ViewAll);
        htmlContent = LinkCreator.AddLinks(htmlContent, null);
        HtmlContent = htmlContent;
    }

    /// <summary>
    /// This generated change hook runs on every ViewAll assignment that changes the value, so the
    /// page always matches the toggle.
    /// </summary>
    partial void OnViewAllChanged(bool value) => GetOmezMnoz();
}
