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
        static int readyFrame = int.MaxValue;

        /// <summary>What the viewer does with the next video; only a test sets another result.</summary>
        public static ShowResult viewerResult = ShowResult.Finished;

        public static bool isSupported => true;

        public static void Initialize(string gameId, bool testMode) =>
            readyFrame = string.IsNullOrEmpty(gameId) ? int.MaxValue : Math.Min(readyFrame, Time.frameCount + 1);

        public static bool IsReady() => Time.frameCount >= readyFrame;

        public static void Show(string placementId, ShowOptions options)
        {
            readyFrame = int.MaxValue;
            Debug.Log("[Unity Ads] video played: " + viewerResult);
            options.resultCallback?.Invoke(viewerResult);
        }
    }
}
