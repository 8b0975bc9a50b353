// Stand-ins for outside services that can't be had here: Fyber ads, App42 analytics, the remote
// settings server, CrossPlatformInput, DOTween, PaperPlaneTools alerts, Tutela. They print.
using System;

namespace Fyber
{
    public class InterstitialAd
    {
        public static InterstitialAd Instance { get; } = new InterstitialAd();
        public bool IntervalAds;
        public void Show(string placement) => Console.WriteLine("Ad: " + placement);
        public void StartIntervalAd() { IntervalAds = true; Console.WriteLine("Interval ads on"); }
        public void PauseIntervalAd() { IntervalAds = false; Console.WriteLine("Interval ads paused"); }
    }
}

namespace App42Analytics
{
    public class App42Display
    {
        public static App42Display Instance { get; } = new App42Display();
        public void pSetEventStr(string name) => Console.WriteLine("Event: " + name);
        public void pSetEventKeyVal(string key, string value) => Console.WriteLine("Event: " + key + "=" + value);
    }
}

// Reads key=value lines from RemoteConfig.txt beside the assembly; a missing key gives 0.
public static class RemoteConfig
{
    public static float GetDelay(string key)
    {
        var path = System.IO.Path.Combine(AppContext.BaseDirectory, "RemoteConfig.txt");
        foreach (var line in System.IO.File.Exists(path) ? System.IO.File.ReadAllLines(path) : new string[0])
        {
            var kv = line.Split('=');
            if (kv.Length == 2 && kv[0].Trim() == key)
                return float.Parse(kv[1], System.Globalization.CultureInfo.InvariantCulture);
        }
        return 0;
    }
}

namespace UnityStandardAssets.CrossPlatformInput
{
    public static class CrossPlatformInputManager
    {
        public static float GetAxis(string name) => UnityEngine.Input.GetAxis(name);
    }
}

// A namespace with no type doesn't exist for a using directive.
namespace DG.Tweening { internal static class Stub {} }
namespace PaperPlaneTools { public class Alert {} }
namespace Tutela { public class FailedToInitializeEventArgs : EventArgs {} }
