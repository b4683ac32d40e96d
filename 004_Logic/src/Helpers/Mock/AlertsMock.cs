/*
 * Stands in for the alert service without showing anything: each call writes its arguments to a
 * debug log. Two-button alerts return the returnOk value and action sheets return the returnButton
 * value, both fixed in the constructor. The logger is obtained once in the constructor.
 */
using System.Threading.Tasks;
using Logic.Services.Abstractions;
using Microsoft.Extensions.Logging;

namespace Logic.Helpers.Mock;

public class AlertsMock : IAlerts
{
    private readonly bool _returnOk;
    private readonly string _returnButton;
    private readonly ILogger<AlertsMock> _logger;

    public AlertsMock(bool returnOk, string returnButton)
    {
        _returnOk = returnOk;
        _returnButton = returnButton;
        _logger = DI.GetLogger<AlertsMock>();
    }

    public async Task DisplayAlert(string title, string text, string ok)
    {
        // Logging runs on a thread-pool task that is awaited, so the call completes only after the
        // line is logged.
        await Task.Run(() => { _logger.LogDebug($"ALERT => Title=[{title}],Text=[{text}],Ok=[{ok}]"); });
    }

    public async Task<bool> DisplayAlert(string title, string text, string ok, string cancel)
    {
        await Task.Run(() => { _logger.LogDebug($"ALERT => Title=[{title}],Text=[{text}],Ok=[{ok}],Cancel=[{cancel}]"); });

        return _returnOk;
    }

    public async Task<string> DisplayActionSheet(string title, string cancel, string destruction,
        params string[] buttons)
    {
        // nameof inserts the parameter names, so the log reads title=[..],cancel=[..]; the buttons
        // are then appended as [a][b] inside braces.
        var msg = $"ALERT => {nameof(title)}=[{title}],{nameof(cancel)}=[{cancel}],{nameof(destruction)}=[{destruction}],[{nameof(buttons)}]=";
        msg += "{";
        buttons.ToList().ForEach(a => { msg += "[" + a + "]"; });
        msg += "}";

        await Task.Run(() => { _logger.LogDebug(msg); });

        return _returnButton;
    }

    public async Task DisplayError(string title, string text, string ok)
    {
        await Task.Run(() => { _logger.LogDebug($"ERROR => Title=[{title}],Text=[{text}],Ok=[{ok}]"); });
    }
}
