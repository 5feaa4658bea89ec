// Stand-in for the ad service's wrapper: no ad service is rebuilt; each call prints a line.
using UnityEngine;

namespace StartApp
{
    public class StartAppWrapper
    {
        public static void loadAd() => PlayerLoop.printed.Add("ad loaded");
        public static void showAd() => PlayerLoop.printed.Add("ad shown");
    }
}
