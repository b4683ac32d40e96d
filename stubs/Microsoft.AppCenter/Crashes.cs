// Stand-in for Microsoft.AppCenter.Crashes.Crashes (Microsoft.AppCenter.Crashes package): only named as a service type for AppCenter.Start.
namespace Microsoft.AppCenter.Crashes;

public static class Crashes
{
}
