/*
 * Downloads a database file from a fixed URL to a path chosen by the caller and reports the bytes
 * written as it goes. DownloadAndSaveAsync checks the response with IsResponseValidDbFile, then
 * streams the body to the file in chunks of up to 8192 bytes. Every failure, whether a rejected
 * response or a thrown exception, ends as false.
 */
using Logic.Helpers;
using Logic.Services.Abstractions;
using Microsoft.Extensions.Logging;

namespace Logic.Services;

public class MobileDbDownloader : IMobileDbDownloader
{
    private const string _mobileDbUrl =
        "https://files.example/downloads/mobile/2022_09_29/mobile.db";
    private readonly ILogger<MobileDbDownloader> _logger;

    public MobileDbDownloader()
    {
        _logger = DI.GetLogger<MobileDbDownloader>();
    }

    public async Task<bool> DownloadAndSaveAsync(string downloadFilePath, IProgress<long> progress)
    {
        _logger.LogInformation(
            "Downloading mobile db, source url: {Source}, target path: {Target}",
            _mobileDbUrl,
            downloadFilePath
        );

        try
        {
            using var client = new HttpClient();
            // ResponseHeadersRead makes the call return once headers arrive, so the body is
            // streamed to disk instead of being buffered whole in memory.
            using var response = await client.GetAsync(
                _mobileDbUrl,
                HttpCompletionOption.ResponseHeadersRead
            );

            // The check runs before the FileStream is opened, so a failed status leaves any
            // existing file at the target path untouched.
            if (!IsResponseValidDbFile(response))
            {
                return false;
            }

            using var contentStream = await response.Content.ReadAsStreamAsync();
            // FileMode.Create truncates a file that already exists at the path.
            using var fileStream = new FileStream(
                downloadFilePath,
                FileMode.Create,
                FileAccess.Write,
                FileShare.None,
                bufferSize: 8192,
                useAsync: true
            );

            long totalRead = 0;
            long totalReads = 0;
            var buffer = new byte[8192];
            var isMoreToRead = true;

            do
            {
                var read = await contentStream.ReadAsync(buffer, 0, buffer.Length);
                if (read == 0)
                {
                    isMoreToRead = false;
                }
                else
                {
                    await fileStream.WriteAsync(buffer, 0, read);

                    totalRead += read;
                    totalReads++;

                    // Progress is reported every 2000 reads; with full 8192-byte reads that is
                    // every 16,384,000 bytes. Shorter reads stretch the interval, a download
                    // finishing in under 2000 reads reports nothing, and the final total is
                    // reported only if the count lands on a multiple of 2000.
                    if (totalReads % 2000 == 0)
                    {
                        progress.Report(totalRead);
                    }
                }
            } while (isMoreToRead);

            _logger.LogInformation("Mobile DB downloaded");

            return true;
        }
        catch (Exception ex)
        {
            _logger.LogError(ex, "DB download failed");
        }

        return false;
    }

    private bool IsResponseValidDbFile(HttpResponseMessage response)
    {
        if (response == null)
        {
            _logger.LogError("Response is null");
            return false;
        }

        if (!response.IsSuccessStatusCode)
        {
            _logger.LogError("Response is not a success status code");
            return false;
        }

        return true;
    }
}
