using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using Pellato.Wpf.Views;
using Logic.HelperModels;
using Logic.Helpers;
using Logic.Helpers.Search;
using Logic.Services.Abstractions;

namespace Pellato.Wpf.Implementations;

/// <summary>
/// Passes every message to the subscribed view models of the open windows. When the message is
/// meant for a browser window that is not open, that window is opened through the navigation
/// service with the message's text; an open one is brought to the front when the message is
/// important.
/// </summary>
public class Communicator : ICommunicator<CommunicatorMessage>
{
    private readonly INavigationService _navigationService;

    public event EventHandler<CommunicatorMessage> RecieveMessage;

    public Communicator(INavigationService navigationService)
    {
        _navigationService = navigationService;
    }

    public async Task SendMessage(CommunicatorMessage message)
    {
        RecieveMessage?.Invoke(this, message);

        var v = message.Version;
        var l = message.Lang;
        var text = message.Text;
        bool hasText = !string.IsNullOrWhiteSpace(text);
        bool important = message.Important;

        // Link types without a browser window of their own (Blank, Invalid) end here.
        switch (message.Type)
        {
            case BrowserLinkType.Kapitola:
                if (!IsOpen<PredpisyView>(important))
                    await (hasText ? _navigationService.PushPredpisyAsync(v, l, text) : _navigationService.PushPredpisyAsync(v, l));
                break;
            case BrowserLinkType.Obal:
                if (!IsOpen<ObalyVIew>(important))
                    await (hasText ? _navigationService.PushObalyAsync(v, text) : _navigationService.PushObalyAsync(v));
                break;
            case BrowserLinkType.Odpad:
                if (!IsOpen<PrevodnikView>(important))
                    await (hasText ? _navigationService.PushPrevodnikAsync(v, l, text) : _navigationService.PushPrevodnikAsync(v, l));
                break;
            case BrowserLinkType.Md:
                if (!IsOpen<MdView>(important))
                    await (hasText ? _navigationService.PushMdAsync(v, text) : _navigationService.PushMdAsync(v));
                break;
            case BrowserLinkType.Erg:
                if (!IsOpen<ErgWindow>(important))
                    await (hasText ? _navigationService.PushErgAsync(v, text) : _navigationService.PushErgAsync(v));
                break;
            case BrowserLinkType.Latka:
                // The main view opens with a matter id, so the UN number's matter is looked up in the version first.
                if (!IsOpen<MainView>(important))
                {
                    var latkaId = hasText ? await GetLatkaIdByUnAsync(v, text) : null;
                    await (latkaId != null ? _navigationService.PushMainAsync(v, l, latkaId) : _navigationService.PushMainAsync(v, l));
                }
                break;
            case BrowserLinkType.LatkaByLatkaId:
                if (!IsOpen<MainView>(important))
                    await (hasText ? _navigationService.PushMainAsync(v, l, text) : _navigationService.PushMainAsync(v, l));
                break;
        }
    }

    /// <summary>
    /// The id of the first matter with the UN in the shared searcher's data of the version, as an open main view finds it.
    /// </summary>
    private static async Task<string?> GetLatkaIdByUnAsync(ZenrenexVersion version, string un)
    {
        var matterSearcher = DI.Resolve<IMatterSearcher>();
        await matterSearcher.EnsureDataLoadedAsync(version);
        return matterSearcher.SourceData.FirstOrDefault(a => a.Un == un)?.LatkaId;
    }

    /// <summary>
    /// Returns false when no window of the type is open; an open one is activated when asked.
    /// </summary>
    private static bool IsOpen<TWindow>(bool activate) where TWindow : Window
    {
        var window = Application.Current.Windows.OfType<TWindow>().FirstOrDefault();
        if (activate)
            window?.Activate();
        return window is not null;
    }
}
