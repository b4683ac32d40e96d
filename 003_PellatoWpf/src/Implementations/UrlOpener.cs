/*
 * Opens a URL or path with the shell's default handler; failures are logged with the URL and
 * swallowed, and the returned task is already complete, so callers never see an error.
 */
using System;
using System.Diagnostics;
using System.Threading.Tasks;
using Logic.Helpers;
using Logic.Services.Abstractions;
using Microsoft.Extensions.Logging;

namespace Pellato.Wpf.Implementations;

public class UrlOpener : IUrlOpener
{
    private readonly ILogger<UrlOpener> _logger;

    public UrlOpener()
    {
        _logger = DI.GetLogger<UrlOpener>();
    }

    public Task Open(string url)
    {
        try
        {
            Process.Start(new ProcessStartInfo
            {
                FileName = url,
                UseShellExecute = true,
            });
        }
        catch (Exception e)
        {
            _logger.LogError(e, "Opening a url failed. Url: {UrlToOpen}", url);
        }

        return Task.CompletedTask;
    }
}
