/*
 * Per-feature lists of editions, meant to be passed to StaticConfig.IsFeatureSupported. That
 * method returns true for Demo and Ultra before it looks at any list, so a list only decides for
 * Light, Profi, Check and Offline. Only membership is checked, so the order within a list doesn't
 * matter.
 */
namespace Logic.Config
{
    public static class VersionsSupportedByFeature
    {
        /// <summary>
        /// Holds every PellaToVersion value, so a check against it always passes.
        /// </summary>
        public static PellaToVersion[] Any { get; } = Enum.GetValues<PellaToVersion>();
        /// <summary>
        /// Chem and Imdg hold the same four editions.
        /// </summary>
        public static PellaToVersion[] Chem { get; } = [
            PellaToVersion.Profi,
            PellaToVersion.Check,
            PellaToVersion.Ultra,
            PellaToVersion.Offline,
        ];
        public static PellaToVersion[] Imdg { get; } = [
            PellaToVersion.Profi,
            PellaToVersion.Check,
            PellaToVersion.Ultra,
            PellaToVersion.Offline,
        ];
        /// <summary>
        /// Ultra is absent here but still passes, because the check accepts Ultra before it
        /// consults the list.
        /// </summary>
        public static PellaToVersion[] Erg { get; } = [
            PellaToVersion.Profi,
            PellaToVersion.Check,
            PellaToVersion.Offline,
            ];
        public static PellaToVersion[] Underlimit { get; } = [
            PellaToVersion.Profi,
            PellaToVersion.Check,
            PellaToVersion.Offline,
            ];
        public static PellaToVersion[] WasteConverter { get; } = [
            PellaToVersion.Check,
            PellaToVersion.Offline,
            PellaToVersion.Profi,
            ];
        /// <summary>
        /// Offline is absent, so an Offline edition is refused this feature; among the gated
        /// editions only Profi and Check pass.
        /// </summary>
        public static PellaToVersion[] MattersTransportableInTanks { get; } = [
            PellaToVersion.Profi, 
            PellaToVersion.Check
            ];
        public static PellaToVersion[] Synonyms { get; } = [
            PellaToVersion.Profi,
            PellaToVersion.Check,
            PellaToVersion.Offline,
            ];
        public static PellaToVersion[] Checklist { get; } = [
            PellaToVersion.Check,
            PellaToVersion.Offline
            ];
        /// <summary>
        /// Apart from Any, the only list that contains Light.
        /// </summary>
        public static PellaToVersion[] TransportDocument { get; } = [
            PellaToVersion.Light,
            PellaToVersion.Profi,
            PellaToVersion.Check,
            PellaToVersion.Offline
            ];
        /// <summary>
        /// Among the gated editions only Profi passes, so Light, Check and Offline are refused.
        /// </summary>
        public static PellaToVersion[] AccidentReport { get; } = [
            PellaToVersion.Profi
            ];
        public static PellaToVersion[] CheckProtocol { get; } = [
            PellaToVersion.Check,
            PellaToVersion.Offline
            ];
    }
}
