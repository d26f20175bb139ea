using UnityEngine.Advertisements;

/// <summary>
/// The ads shown when the player leaves a screen. Neither grants a reward.
/// </summary>
public static class AdManagerNew
{
    public static void Ads()
    {
        // An interstitial ad, shown only when one is ready; otherwise nothing happens.
        if (Advertisement.IsReady())
        {
            Advertisement.Show("interstitial");
        }
    }
    public static void VideoAds()
    {
        // A video ad, shown only when one is ready.
        if (Advertisement.IsReady())
        {
            Advertisement.Show("video");
        }
    }
}
