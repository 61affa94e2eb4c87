// Stand-in for the Appodeal ad SDK (not here): it shows no ad. It keeps what was initialised and which
// ad is on screen, for the host to read, and writes one line to the console for each call, but once for a run of the same call.
using System;

namespace AppodealAds.Unity.Api
{
    public static class Appodeal
    {
        public const int NONE = 0, INTERSTITIAL = 1, BANNER = 2, BANNER_TOP = 4, REWARDED_VIDEO = 8;
        public static int initialized, onScreen, resumes;
        static string last;

        public static void disableLocationPermissionCheck() => Log("disableLocationPermissionCheck()");

        public static void initialize(string appKey, int adTypes)
        {
            initialized |= adTypes;
            Log("initialize(" + Name(adTypes) + ")");
        }

        public static void show(int adType)
        {
            onScreen = adType;
            Log("show(" + Name(adType) + ")");
        }

        // BANNER stands for any banner.
        public static void hide(int adType)
        {
            if (onScreen == adType || adType == BANNER && onScreen == BANNER_TOP) onScreen = NONE;
            Log("hide(" + Name(adType) + ")");
        }

        public static void onResume()
        {
            resumes++;
            Log("onResume()");
        }

        static string Name(int adType) => adType switch
        {
            INTERSTITIAL => "INTERSTITIAL",
            BANNER => "BANNER",
            BANNER_TOP => "BANNER_TOP",
            REWARDED_VIDEO => "REWARDED_VIDEO",
            _ => adType.ToString()
        };

        static void Log(string call)
        {
            if (call != last) Console.WriteLine("Appodeal." + call);
            last = call;
        }
    }
}
