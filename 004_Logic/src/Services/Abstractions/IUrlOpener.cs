using System.Threading.Tasks;

namespace Logic.Services.Abstractions
{
    /// <summary>
    /// Open returns a plain Task, so completing it is the only signal given.
    /// </summary>
    public interface IUrlOpener
    {
        /// <summary>
        /// Opens the given URL in the default browser
        /// </summary>
        /// <param name="url">The url to open</param>
        /// <returns>A Task with whether the browser was successfully started, or not</returns>
        Task Open(string url);
    }
}
