// Stand-in for Microsoft.AppCenter.AppCenter (Microsoft.AppCenter package): only the members this project calls.
namespace Microsoft.AppCenter;

public static class AppCenter
{
    /// <summary>
    /// Accepts the secret and the service types; this stand-in starts no service and sends nothing.
    /// </summary>
    public static void Start(string appSecret, params Type[] services)
    {
    }
}
