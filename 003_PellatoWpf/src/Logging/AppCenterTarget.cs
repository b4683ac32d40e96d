namespace Pellato.Wpf.Logging;

/// <summary>
/// Provides a way how should AppCenter logging target process exception/crashes based on user settings.
/// </summary>
public enum AppCenterTarget
{
    /// <summary>
    /// Default option - report all exceptions as crashes to AppCenter.
    /// </summary>
    ExceptionsAsCrashes,

    /// <summary>
    /// Report all exceptions as custom events and all critical level logs as crashes.
    /// </summary>
    ExceptionsAsCrashesAndEvents,
    /// <summary>
    /// Report all exceptions as custom events to AppCenter.
    /// </summary>
    ExceptionsAsEvents,
}
