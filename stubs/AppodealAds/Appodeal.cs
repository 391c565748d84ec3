// Stand-in for the ad SDK's Unity plugin and its ad network: the facade hands each call to the one client that
// AppodealAdsClientFactory returns, and that client always has an ad of each initialized type ready.
using System;

namespace AppodealAds.Unity.Api
{
    public class Appodeal
    {
        public const int INTERSTITIAL = 1;
        public const int NON_SKIPPABLE_VIDEO = 2;
        static AppodealAds.Unity.Common.IAppodealAdsClient client;

        static AppodealAds.Unity.Common.IAppodealAdsClient getInstance() => client ??= AppodealAdsClientFactory.GetAppodealAdsClient();

        public static void disableLocationPermissionCheck() => getInstance().disableLocationPermissionCheck();
        public static void initialize(string appKey, int adTypes) => getInstance().initialize(appKey, adTypes);
        public static bool isLoaded(int adTypes) => getInstance().isLoaded(adTypes);
        public static bool show(int adTypes) => getInstance().show(adTypes);
    }
}

namespace AppodealAds.Unity.Common
{
    public interface IAppodealAdsClient
    {
        void disableLocationPermissionCheck();
        void initialize(string appKey, int adTypes);
        bool isLoaded(int adTypes);
        bool show(int adTypes);
    }
}

namespace AppodealAds.Unity.Android
{
    public class AndroidAppodealClient : AppodealAds.Unity.Common.IAppodealAdsClient
    {
        int initialized;

        public void disableLocationPermissionCheck() { }
        public void initialize(string appKey, int adTypes) => initialized |= adTypes;
        public bool isLoaded(int adTypes) => adTypes != 0 && (initialized & adTypes) == adTypes;

        public bool show(int adTypes)
        {
            if (!isLoaded(adTypes)) return false;
            Console.WriteLine(adTypes == AppodealAds.Unity.Api.Appodeal.INTERSTITIAL ? "Ad shown: interstitial" : "Ad shown: rewarded video");
            return true;
        }
    }
}
