/*
 * Process-wide product settings that Init copies once from a StaticConfigOptions and that are then
 * read through getters. Each getter throws until Init has run. IsFeatureSupported combines the
 * stored edition with a list, such as those in VersionsSupportedByFeature, to decide whether a
 * feature is available.
 */
using System;
using System.Linq;

namespace Logic.Config
{
    public static class StaticConfig
    {

        static PellaToVersion _version;
        static RuleType _ruleType;
        static string _appCodeName;
        static string _appDisplayName;
        /// <summary>
        /// Null means the options gave no time limit.
        /// </summary>
        static DateTime? _timeLimit;
        public static bool IsInitalized { get; private set; }
        /// <summary>
        /// Copies each option value, so reassigning the options' properties afterwards has no
        /// effect here. The RuleType is kept by reference, and a second Init replaces every value.
        /// </summary>
        public static void Init(StaticConfigOptions options)
        {
            _version = options.Version;
            _ruleType = options.RuleType;
            _appCodeName = options.AppCodeName;
            _appDisplayName = options.AppDisplayName;
            _timeLimit = options.TimeLimit;
            IsInitalized = true;
        }

        public static DateTime? TimeLimit
        {
            get
            {
                return GetTimeLimit();
            }
        }

        private static DateTime? GetTimeLimit()
        {
            EnsureInitialized();
            return _timeLimit;
        }
        public static string AppCodeName 
        { 
            get
            {
                return GetAppCodeName();
            }
        }

        private static string GetAppCodeName()
        {
            EnsureInitialized();
            return _appCodeName;
        }

        public static string AppDisplayName
        {
            get
            {
                return GetAppDisplayName();
            }
        }

        private static string GetAppDisplayName()
        {
            EnsureInitialized();
            return _appDisplayName;
        }

        public static PellaToVersion Version
        {
            get
            {
                return GetVersion();
            }
        }

        private static PellaToVersion GetVersion()
        {
            EnsureInitialized();
            return _version;
        }

        public static RuleType Rule
        {
            get 
            {
                return GetRule();
            }
        }

        private static RuleType GetRule()
        {
            EnsureInitialized();
            return _ruleType;
        }

        /// <summary>
        /// Reads Version, so it throws before Init like the getters. Called with no arguments, it
        /// returns false for every edition except Demo and Ultra.
        /// </summary>
        public static bool IsFeatureSupported(params PellaToVersion[] supportedVersions)
        {
            // we don't limit any features in demo and
            // we offer full ultra version all features for free
            // so we use this for both Demo and Ultra

            var current = Version;
            if (current is PellaToVersion.Demo or PellaToVersion.Ultra) return true;

            // Example: Version = Light with VersionsSupportedByFeature.Erg (Profi, Check, Offline)
            // gives false, and Version = Offline with the same list gives true.
            return supportedVersions.Contains(current);
        }

        /// <summary>
        /// Shared guard that every getter calls before it returns its field.
        /// </summary>
        static void EnsureInitialized()
        {
            if (!IsInitalized) throw new Exception("Static settings not initialized, make sure to call the Init method first");
        }
    }
}
