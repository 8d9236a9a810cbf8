// Stand-in for Unity Ads (UnityEngine.Advertisements), the rewarded video service: a video is ready
// for any zone, and Show reports it watched to the end. A test's own call can say that none is
// ready (TestReady) or how the next one ends (TestNextResult).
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
        public static bool TestReady = true;
        public static ShowResult TestNextResult = ShowResult.Finished;

        public static bool IsReady(string zoneId)
        {
            return TestReady;
        }

        public static void Show(string zoneId, ShowOptions options)
        {
            ShowResult result = TestNextResult;
            TestNextResult = ShowResult.Finished;
            Debug.Log("Ads: video " + zoneId + " " + result);
            options.resultCallback?.Invoke(result);
        }
    }
}
