namespace RuntimeTemplater
{
    /// <summary>
    /// Helper static class for common template settings.
    /// </summary>
    public static class TemplateSettings
    {
        /// <summary>
        /// Gets true if dark mode is enabled globally.
        /// </summary>
        public static bool DarkMode { get; private set; }

        /// <summary>
        /// Enables or disables dark mode for all templates.
        /// </summary>
        /// <param name="darkMode">True to enable dark mode.</param>
        public static void SetDarkMode(bool darkMode)
        {
            // Static state: one call changes the flag for every template in the process until it
            // is set again.
            DarkMode = darkMode;
        }
    }
}
