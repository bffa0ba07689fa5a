// Stand-ins for the ad services the scripts call (an AdMob banner plugin and Chartboost's
// interstitials). Ad services are not rebuilt here: these keep the state the calls imply and log it.
using UnityEngine;

public class AdmobAd
{
    public enum BannerAdType { SMART_BANNER }
    public enum AdLayout { CENTER }

    static readonly AdmobAd instance = new AdmobAd();
    public bool bannerLoaded { get; private set; }
    public bool bannerShown { get; private set; }

    public static AdmobAd Instance() => instance;

    public void LoadBannerAd(BannerAdType type, AdLayout layout)
    {
        bannerLoaded = true;
        Debug.Log("ad: banner " + type + " loaded at " + layout);
    }

    public void ShowBannerAd() => SetShown(bannerLoaded);

    public void HideBannerAd() => SetShown(false);

    void SetShown(bool shown)
    {
        if (shown != bannerShown) Debug.Log(shown ? "ad: banner shown" : "ad: banner hidden");
        bannerShown = shown;
    }
}

public static class ChartBoostAndroid
{
    public static int interstitialsShown { get; private set; }

    public static void showInterstitial(string location)
    {
        interstitialsShown++;
        Debug.Log("ad: interstitial shown");
    }
}
