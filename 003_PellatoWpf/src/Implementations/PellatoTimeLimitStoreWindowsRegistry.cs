using Logic.Features.Licensing.Abstractions;
using Microsoft.Win32;

namespace Pellato.Wpf.Implementations;

/// <summary>
/// Keeps the expiry flag beside the licence in HKLM, so changing the clock or the user does not
/// clear it.
/// </summary>
public class PellatoTimeLimitStoreWindowsRegistry : IPellatoTimeLimitStore
{
    private const string _timeLimitExpired = "TimeLimitExpired";

    public bool GetIsTimeLimitExpired()
    {
        using var key = Registry.LocalMachine.OpenSubKey(PellatoLicenseStoreWindowsRegistry.KeyPath);
        return key?.GetValue(_timeLimitExpired) is int expired && expired != 0;
    }

    public void SetIsTimeLimitExpired(bool isTimeLimitExpired)
    {
        using var key = Registry.LocalMachine.CreateSubKey(PellatoLicenseStoreWindowsRegistry.KeyPath, true);
        key.SetValue(_timeLimitExpired, isTimeLimitExpired ? 1 : 0, RegistryValueKind.DWord);
    }
}
