// Stand-in for Unity Ads (UnityEngine.Advertisements): no ad network. An ad is ready unless a test
// sets `ready` to false; Show prints that an ad was shown and hands `result` to the callback.
using System;

namespace UnityEngine.Advertisements
{
    public enum ShowResult
    {
        Failed,
        Skipped,
        Finished,
    }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback;
    }

    public static class Advertisement
    {
        public static bool ready = true;
        public static ShowResult result = ShowResult.Finished;

        public static void Initialize(string gameId, bool testMode)
        {
        }

        public static bool IsReady(string placementId = null) => ready;

        public static void Show(string placementId = null, ShowOptions options = null)
        {
            Debug.Log("Unity ad shown " + (placementId ?? "video"));
            options?.resultCallback?.Invoke(result);
        }
    }
}
