// Stands in for Android.Content (Xamarin.Android): only the members the code calls.
namespace Android.Content
{
    /// <summary>The Android context a device class is built with; this host has none to offer.</summary>
    public class Context
    {
    }
}
