/*
 * Carries the year, product version, rule and offline key that are submitted for offline license
 * validation.
 */
using System;
using Logic.Config;

namespace Logic.Features.Licensing;

public class OfflineLicenseRequest
{
    public int Year { get; set; }

    public PellaToVersion Version { get; set; }

    public RuleNum Rule { get; set; }

    public string? OfflineLicenseKey { get; set; }

    public OfflineLicenseRequest(int year, PellaToVersion version, RuleNum rule, string? offlineLicenseKey)
    {
        Year = year;
        Version = version;
        Rule = rule;
        // A null key is rejected only here; the nullable property and its public setter still
        // allow null afterwards.
        OfflineLicenseKey = offlineLicenseKey ?? throw new ArgumentNullException(nameof(offlineLicenseKey));
    }
}
