// Stand-in for Xamarin.Forms (no registry serves it), written from ZalsaVel's calls: Device, whose platform, screen,
// main thread and phone are the Host's.
using System;

namespace Xamarin.Forms
{
    public static class Device
    {
        public const string iOS = "iOS";

        public static PlatformServices PlatformServices { get; internal set; }

        public static DeviceInfo Info { get; internal set; }

        // Queued: the main thread runs it once the code that is running now has finished.
        public static void BeginInvokeOnMainThread(Action action)
        {
            Host.MainQueue.Enqueue(action);
        }

        // Hands the address to the phone (dialer, pdf viewer, browser).
        public static void OpenUri(Uri uri)
        {
            // This only records the address; Xamarin.Forms opens it on the phone.
            Host.Opened.Add(uri.OriginalString);
        }
    }

    public class PlatformServices
    {
        public string RuntimePlatform { get; internal set; }
    }

    public class DeviceInfo
    {
        public Size PixelScreenSize { get; internal set; }
    }

    public struct Size
    {
        public double Height { get; internal set; }
    }
}
