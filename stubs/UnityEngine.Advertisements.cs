// Plain stand-in for Unity Ads (UnityEngine.Advertisements), an ad service that cannot be had here.
// No ad is ready before Initialize; after it one always is. Show prints one line and hands the callback
// Finished, as a viewer who watched to the end.
using System;

namespace UnityEngine.Advertisements
{
    public enum ShowResult
    {
        Failed,
        Skipped,
        Finished
    }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback;
    }

    public static class Advertisement
    {
        internal static bool isInitialized;

        /// <summary>An ad here ends within Show, so none is ever still showing.</summary>
        public static bool isShowing { get { return false; } }

        public static void Initialize(string gameId, bool testMode)
        {
            isInitialized = true;
        }

        public static bool IsReady()
        {
            return isInitialized;
        }

        public static void Show(ShowOptions options)
        {
            Show("rewardedVideo", options);
        }

        public static void Show(string placementId, ShowOptions options = null)
        {
            Console.WriteLine("Ad shown: " + placementId);
            options?.resultCallback?.Invoke(ShowResult.Finished);
        }
    }
}
