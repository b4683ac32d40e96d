/*
 * Reacts to failed FluentResults results and ignores successful ones. HandleAsync logs the failure
 * and shows an alert whose message is the first error's text and whose details are the whole
 * result as text. HandleSilently only logs.
 */
using FluentResults;
using Logic.Services.Abstractions;
using Microsoft.Extensions.Logging;
using Logic.Helpers;
using Logic.Localization;

namespace Logic.Services;

public class ResultErrorHandler : IResultErrorHandler
{
    private readonly IAlerts _alerts;
    private readonly ILogger<ResultErrorHandler> _logger;

    public ResultErrorHandler(IAlerts alerts)
    {
        _alerts = alerts;
        _logger = DI.GetLogger<ResultErrorHandler>();
    }

    public async Task HandleAsync(ResultBase result)
    {
        if (result.IsSuccess)
        {
            return;
        }

        string? message = result.Errors.FirstOrDefault()?.Message;
        string details = result.ToString();

        _logger.LogError("An error result occured: {@Result}", result);
        await _alerts.DisplayError(message, details, Gen.common_ok);
    }

    public void HandleSilently(ResultBase result)
    {
        if (result.IsSuccess)
        {
            return;
        }

        // Writes the same log entry as HandleAsync but shows no alert.
        _logger.LogError("An error result occured: {@Result}", result);
    }
}
