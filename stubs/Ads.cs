// Stand-in for the two ad services: each call prints one line saying that the ad would show.
using UnityEngine;

public class CytarenSdk
{
    public static readonly CytarenSdk Instance = new CytarenSdk();
    public void ShowInterstitial() { Debug.Log("CytarenSdk: an interstitial ad would show"); }
}

public class chart_Ads
{
    public static readonly chart_Ads chart_AdsInstance = new chart_Ads();
    public void ShowAds() { Debug.Log("chart_Ads: an ad would show"); }
}
