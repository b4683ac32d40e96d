namespace Logic.Config;

/// <summary>
/// Fixed identifiers of this release.
/// </summary>
public static class VersionConstants
{
    public static class Identifiers
    {
        /// <summary>
        /// The year of the release, matching the newest rule edition (ZenrenexVersion.Latest, 2025).
        /// It is part of the application name and of the licence requests.
        /// </summary>
        public const int CurrentYear = 2025;
    }
}
