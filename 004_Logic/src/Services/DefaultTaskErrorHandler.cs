/*
 * Logs at error level each exception passed to Handle from a task, using a logger taken from the
 * DI helper at construction; nothing is rethrown.
 */
using DarkHelpers.Abstractions;
using Logic.Helpers;
using Microsoft.Extensions.Logging;

namespace Logic.Services;

public class DefaultTaskErrorHandler : ITaskErrorHandler
{
    private readonly ILogger<DefaultTaskErrorHandler> _logger;

    public DefaultTaskErrorHandler()
    {
        _logger = DI.GetLogger<DefaultTaskErrorHandler>();
    }

    public void Handle(Exception ex)
    {
        _logger.LogError(ex, "An error occured in a task");
    }
}
