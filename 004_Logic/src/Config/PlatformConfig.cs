/*
 * Holds one platform-specific flag that Init sets once at startup. Reading
 * CloseSearchWhenMatterSelected before Init throws, so Init must run first. A separate initialized
 * flag is kept so an unset value can be told apart from a stored false.
 */
namespace Logic.Config
{
    public static class PlatformConfig
    {
        private static bool _closeSearchWhenMatterSelected;
        private static bool _closeSearchWhenMatterSelectedInitalized;
        /// <summary>
        /// Can be called again; the last call's value wins.
        /// </summary>
        public static void Init(bool closeSearchWhenMatterSelected)
        {
            _closeSearchWhenMatterSelected = closeSearchWhenMatterSelected;
            _closeSearchWhenMatterSelectedInitalized = true;
        }
        public static bool CloseSearchWhenMatterSelected
        {
            get
            {
                return GetCloseSearchWhenMatterSelected();
            }
        }

        private static bool GetCloseSearchWhenMatterSelected()
        {
            if (!_closeSearchWhenMatterSelectedInitalized)
            {
                throw new Exception("Platform settings not initialized, make sure to call the Init method and initialize the CloseSearchWhenMatterSelected first");
            }
            return _closeSearchWhenMatterSelected; 
        }
    }
}
