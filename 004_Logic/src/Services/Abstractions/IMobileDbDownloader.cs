using System.Threading.Tasks;

namespace Logic.Services.Abstractions
{
    /// <summary>
    /// progress receives long values while the download runs; the bool return is the success
    /// signal.
    /// </summary>
    public interface IMobileDbDownloader
    {
        /// <summary>
        /// Downloads and saves public BrineTro database.
        /// Called from mobile application when it fails to find or open the application database file.
        /// </summary>
        /// <param name="downloadFilePath">Path, where the database file will be saved</param>
        /// <returns><see langword="true"/> if downloaded successfully.</returns>
        Task<bool> DownloadAndSaveAsync(string downloadFilePath, IProgress<long> progress);
    }
}
