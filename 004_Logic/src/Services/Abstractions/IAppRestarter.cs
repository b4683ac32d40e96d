namespace Logic.Services.Abstractions
{
    public interface IAppRestarter
    {
        /// <summary>
        /// Check this before calling Quit, which not every platform supports.
        /// </summary>
        bool IsQuitSupported();

        /// <summary>
        /// Closes the application.
        /// </summary>
        void Quit();
    }

}
