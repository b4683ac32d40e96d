// Stand-in for Microsoft.AppCenter.Analytics.Analytics (Microsoft.AppCenter.Analytics package): only named as a service type for AppCenter.Start.
namespace Microsoft.AppCenter.Analytics;

public static class Analytics
{
}
