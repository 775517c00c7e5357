// Stand-in for the ConsoliAds ad SDK and its GSS helper; ad services are not rebuilt. An ad that is
// shown is one log line; after removeAds no banner or interstitial is shown.
using System;
using UnityEngine;

public class ConsoliAds
{
    public static ConsoliAds Instance = new ConsoliAds();

    public static event Action onRewardedVideoAdShownEvent;

    public bool isHideAd() => PlayerPrefs.GetInt("RemoveAds", 0) == 1;

    internal static void RewardedVideoShown() => onRewardedVideoAdShownEvent?.Invoke();
}

public static class ConsoliGSSUtills
{
    static void Show(string kind, int place)
    {
        if (!ConsoliAds.Instance.isHideAd()) Debug.Log("Ad shown: " + kind + ", place " + place);
    }

    public static void showAd(int place) => Show("interstitial", place);
    public static void showBanner() => Show("banner", 0);
    public static void showExitAd() => Show("exit interstitial", 0);

    /// <summary>The video plays to its end and its reward is given.</summary>
    public static void showRewardedVideo()
    {
        Debug.Log("Ad shown: rewarded video, place 0");
        ConsoliAds.RewardedVideoShown();
    }

    public static void removeAds() => PlayerPrefs.SetInt("RemoveAds", 1);
}
