using System;
using System.Globalization;
using System.Security;
using Logic.Config;
using Logic.Features.Licensing;
using Logic.Features.Licensing.Abstractions;
using Microsoft.Win32;

namespace Pellato.Wpf.Implementations;

/// <summary>
/// Keeps the licence in HKLM\SOFTWARE\&lt;AppCodeName&gt;, so it holds for every user of the
/// computer. Reading needs no privileges; writing needs administrator rights.
/// </summary>
public class PellatoLicenseStoreWindowsRegistry : IPellatoLicenseStore
{
    internal static string KeyPath => $@"SOFTWARE\{StaticConfig.AppCodeName}";

    private const string _version = "Version";
    private const string _isOffline = "IsOffline";
    private const string _licenseKey = "LicenseKey";
    private const string _machineKey = "MachineKey";
    private const string _validUntil = "ValidUntil";

    /// <summary>
    /// True when the licence key can be opened for writing (created if missing).
    /// </summary>
    public bool HasRequiredPrivileges()
    {
        try
        {
            using var key = Registry.LocalMachine.CreateSubKey(KeyPath, true);
            return key is not null;
        }
        catch (Exception ex) when (ex is UnauthorizedAccessException or SecurityException)
        {
            return false;
        }
    }

    /// <summary>
    /// Returns null when the key or any of the values is missing or unreadable.
    /// </summary>
    public PellaToLicense? GetLicense()
    {
        using var key = Registry.LocalMachine.OpenSubKey(KeyPath);
        if (key?.GetValue(_version) is not int version
            || key.GetValue(_isOffline) is not int isOffline
            || key.GetValue(_licenseKey) is not string licenseKey
            || key.GetValue(_machineKey) is not string machineKey
            || !DateTime.TryParse(key.GetValue(_validUntil) as string, CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind, out var validUntil))
        {
            return null;
        }

        return new PellaToLicense((PellaToVersion)version, isOffline != 0, licenseKey, machineKey, validUntil);
    }

    /// <summary>
    /// A null licence removes the stored one (the settings' licence removal); the key's other values stay.
    /// </summary>
    public void SetLicense(PellaToLicense license)
    {
        using var key = Registry.LocalMachine.CreateSubKey(KeyPath, true);
        if (license is null)
        {
            foreach (var name in new[] { _version, _isOffline, _licenseKey, _machineKey, _validUntil })
                key.DeleteValue(name, false);
            return;
        }
        key.SetValue(_version, (int)license.Version, RegistryValueKind.DWord);
        key.SetValue(_isOffline, license.IsOffline ? 1 : 0, RegistryValueKind.DWord);
        key.SetValue(_licenseKey, license.LicenseKey, RegistryValueKind.String);
        key.SetValue(_machineKey, license.MachineKey, RegistryValueKind.String);
        key.SetValue(_validUntil, license.ValidUntil.ToString("o", CultureInfo.InvariantCulture), RegistryValueKind.String);
    }
}
