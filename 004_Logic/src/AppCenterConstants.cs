/*
 * Holds the App Center app secrets for desktop and for mobile, where the mobile value has
 * semicolon-separated entries per platform.
 */
namespace Logic
{
    public static class AppCenterConstants
    {
        public const string DesktopSecret = "<desktop-app-secret>";
        public const string MobileSecret = "ios=<ios-app-secret>;android=<android-app-secret>;";
    }
}
