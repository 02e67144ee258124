// Stand-in for Xamarin.Essentials' DeviceDisplay and Browser, which need the Android host: the
// served package throws NotImplementedInReferenceAssemblyException off a device.
using System;
using System.Threading.Tasks;

namespace Xamarin.Essentials
{
    public static class DeviceDisplay
    {
        /// <summary>A display of 1080 x 2000 px.</summary>
        public static DisplayInfo MainDisplayInfo => new DisplayInfo(2000);
    }

    public readonly struct DisplayInfo
    {
        public DisplayInfo(double height) => Height = height;
        public double Height { get; }
    }

    public enum BrowserLaunchMode { SystemPreferred }

    public enum BrowserTitleMode { Show = 1 }

    public class BrowserLaunchOptions
    {
        public BrowserLaunchMode LaunchMode;
        public BrowserTitleMode TitleMode;
        public System.Drawing.Color? PreferredToolbarColor;
    }

    public static class Browser
    {
        /// <summary>There is no browser here: the host prints the page's address.</summary>
        public static Task OpenAsync(Uri uri, BrowserLaunchOptions options)
        {
            Console.WriteLine($"browser: {uri}");
            return Task.CompletedTask;
        }
    }
}
