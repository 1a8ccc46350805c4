// Stand-ins for the ad SDKs: Appodeal, Unity Ads and AdMob's banner script. There is no ad
// network here: each keeps what is loaded or shown and prints one line of what it would show.
using UnityEngine;

namespace AppodealAds.Unity.Api
{
    /// <summary>The ad types are bit flags; initialize marks the types it is given as loaded.</summary>
    public static class Appodeal
    {
        public const int VIDEO = 2;
        public const int BANNER_TOP = 4;
        public static int loaded;

        static string Name(int adTypes) => adTypes == VIDEO ? "VIDEO" : adTypes == BANNER_TOP ? "BANNER_TOP" : adTypes.ToString();

        public static void disableLocationPermissionCheck() => Debug.Log("Appodeal.disableLocationPermissionCheck");
        public static void confirm(int adTypes) => Debug.Log("Appodeal.confirm " + adTypes);

        public static void initialize(string appKey, int adTypes)
        {
            loaded |= adTypes;
            Debug.Log("Appodeal.initialize " + appKey + " " + adTypes);
        }

        public static bool isLoaded(int adTypes) => (loaded & adTypes) == adTypes;

        public static bool show(int adTypes)
        {
            Debug.Log("Appodeal.show " + Name(adTypes));
            return isLoaded(adTypes);
        }

        public static void hide(int adTypes) => Debug.Log("Appodeal.hide " + Name(adTypes));
    }
}

namespace AppodealAds.Unity.Common
{
    /// <summary>The scripts import this namespace and use nothing in it.</summary>
    public static class Unused { }
}

namespace UnityEngine.Advertisements
{
    public static class Advertisement
    {
        public static bool IsReady(string placementId) => true;
        public static void Show(string placementId) => Debug.Log("Advertisement.Show " + placementId);
    }
}

/// <summary>AdMob's banner script: RequestBanner makes a new hidden banner.</summary>
public class GoogleMobileAdsDemoScript : MonoBehaviour
{
    public BannerView bannerView;

    public void RequestBanner() => bannerView = new BannerView();
}

public class BannerView
{
    public void Show() => Debug.Log("AdMob banner Show");
    public void Destroy() => Debug.Log("AdMob banner Destroy");
}
