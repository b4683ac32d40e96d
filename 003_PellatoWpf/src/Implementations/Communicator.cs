using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using Pellato.Wpf.Views;
using Logic.HelperModels;
using Logic.Helpers;
using Logic.Services.Abstractions;

namespace Pellato.Wpf.Implementations;

/// <summary>
/// Passes every message to the subscribed view models of the open windows. When the message is
/// meant for a browser window that is not open, that window is opened through the navigation
/// service with the message's text; an open one is brought to the front.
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

        // Link types without a browser window of their own (Url, Jr, Invalid...) end here.
        switch (message.Type)
        {
            case BrowserLinkType.Kapitola:
                if (!ActivateOpenWindow<PredpisyView>())
                    await (hasText ? _navigationService.PushPredpisyAsync(v, l, text) : _navigationService.PushPredpisyAsync(v, l));
                break;
            case BrowserLinkType.Obal:
                if (!ActivateOpenWindow<ObalyVIew>())
                    await (hasText ? _navigationService.PushObalyAsync(v, text) : _navigationService.PushObalyAsync(v));
                break;
            case BrowserLinkType.Odpad:
                if (!ActivateOpenWindow<PrevodnikView>())
                    await (hasText ? _navigationService.PushPrevodnikAsync(v, l, text) : _navigationService.PushPrevodnikAsync(v, l));
                break;
            case BrowserLinkType.Md:
                if (!ActivateOpenWindow<MdView>())
                    await (hasText ? _navigationService.PushMdAsync(v, text) : _navigationService.PushMdAsync(v));
                break;
            case BrowserLinkType.Erg:
                if (!ActivateOpenWindow<ErgWindow>())
                    await (hasText ? _navigationService.PushErgAsync(v, text) : _navigationService.PushErgAsync(v));
                break;
            case BrowserLinkType.Latka:
                // The main view can only be opened with a matter id, so a UN number opens it empty.
                if (!ActivateOpenWindow<MainView>())
                    await _navigationService.PushMainAsync(v, l);
                break;
            case BrowserLinkType.LatkaByLatkaId:
                if (!ActivateOpenWindow<MainView>())
                    await (hasText ? _navigationService.PushMainAsync(v, l, text) : _navigationService.PushMainAsync(v, l));
                break;
        }
    }

    /// <summary>
    /// Returns false when no window of the type is open.
    /// </summary>
    private static bool ActivateOpenWindow<TWindow>() where TWindow : Window
    {
        var window = Application.Current.Windows.OfType<TWindow>().FirstOrDefault();
        window?.Activate();
        return window is not null;
    }
}
