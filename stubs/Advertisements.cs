// Stand-in for the Unity Ads SDK (UnityEngine.Advertisements): no ad service here. A video is ready from the
// frame after Initialize with a non-empty game id; showing it uses it up until Initialize runs again.
using System;

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback;
    }

    public static class Advertisement
    {
        static readonly PendingAd video = new PendingAd();

        /// <summary>What the viewer does with the next video; only a test sets another result.</summary>
        public static ShowResult viewerResult = ShowResult.Finished;

        public static bool isSupported => true;

        public static void Initialize(string gameId, bool testMode)
        {
            if (string.IsNullOrEmpty(gameId))
                video.Drop();
            else
                video.Request();
        }

        public static bool IsReady() => video.Ready;

        public static void Show(string placementId, ShowOptions options)
        {
            video.Drop();
            Debug.Log("[Unity Ads] video played: " + viewerResult);
            options.resultCallback?.Invoke(viewerResult);
        }
    }
}
