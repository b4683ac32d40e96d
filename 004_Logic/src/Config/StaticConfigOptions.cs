/*
 * Carries the values that StaticConfig.Init copies; nothing here is checked, so null strings pass
 * straight through.
 */
using System;

namespace Logic.Config
{
    public class StaticConfigOptions
    {
        public PellaToVersion Version { get; set; }
        public RuleType RuleType { get; set; }
        public string AppCodeName { get; set; }
        public string AppDisplayName { get; set; }
        public DateTime? TimeLimit { get; set; }
    }
}
