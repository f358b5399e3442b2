// Stand-in for the AdMob Android plugin, an ad service: no ad is fetched or shown; each call prints a line,
// and a requested interstitial is received at once.
using System;
using UnityEngine;

public enum AdMobAndroidAd
{
    SmartBanner
}

public enum AdMobAdPlacement
{
    BottomCenter
}

public static class AdMobAndroidManager
{
    public static Action interstitialReceivedAdEvent;
    public static Action<string> interstitialFailedToReceiveAdEvent;
}

public static class AdMobAndroid
{
    public static void init(string publisherId)
    {
        Debug.Log("ad: init " + publisherId);
    }

    public static void createBanner(AdMobAndroidAd type, AdMobAdPlacement placement)
    {
        Debug.Log("ad: banner " + type + " at " + placement);
    }

    public static void destroyBanner()
    {
        Debug.Log("ad: banner destroyed");
    }

    public static void requestInterstital(string publisherId)
    {
        Debug.Log("ad: interstitial requested");
        AdMobAndroidManager.interstitialReceivedAdEvent();
    }

    public static void displayInterstital()
    {
        Debug.Log("ad: interstitial shown");
    }
}
