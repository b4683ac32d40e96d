/*
 * Reads the file version details of the assembly that contains the type passed to Init, and serves
 * them through Current. Reading Current before Init throws, and IsInitalized lets callers check
 * this first.
 */
using System.Diagnostics;

namespace Logic.Config
{
    public static class ProductInfo
    {
        static FileVersionInfo _current;

        public static bool IsInitalized { get; private set; }
        public static void Init(Type uiAssemblyMarker)
        {
            _current = GetFileVersionInfo(uiAssemblyMarker);
            IsInitalized = true;
        }

        public static FileVersionInfo Current 
        {
            get
            { 
                return GetCurrent(); 
            }
        }

        private static FileVersionInfo GetCurrent()
        {
            EnsureInitialized();
            return _current;
        }

        private static FileVersionInfo GetFileVersionInfo(Type assemblyMarker)
        {
            // Reads the version resource from the assembly's file on disk at its Location, once
            // per Init call, and keeps it for later reads.
            return FileVersionInfo.GetVersionInfo(assemblyMarker.Assembly.Location);
        }

        static void EnsureInitialized()
        {
            if (!IsInitalized) throw new Exception("Static settings not initialized, make sure to call the Init method first");
        }

    }
}
