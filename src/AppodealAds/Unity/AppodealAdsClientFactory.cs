/*
 * Supplies the ads client; GetAppodealAdsClient always returns a new Android client.
 */
using UnityEngine;
using AppodealAds.Unity.Common;

namespace AppodealAds.Unity
{
    class AppodealAdsClientFactory
    {
        internal static IAppodealAdsClient GetAppodealAdsClient()
        {
            return new AppodealAds.Unity.Android.AndroidAppodealClient();
        }
    }
}
