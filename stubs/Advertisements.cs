// Stand-in for Unity Ads (UnityEngine.Advertisements). There is no ad network here: every ad answers Failed,
// unless a test's own call sets Advertisement.result. It hands out nothing by itself.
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
        static bool initialized;
        public static ShowResult result = ShowResult.Failed;
        public static bool isShowing;

        public static void Initialize(string gameId) { initialized = true; }
        public static void Initialize(string gameId, bool testMode) { initialized = true; }
        public static bool isReady(string zone) { return initialized; }
        public static bool IsReady() { return initialized; }

        public static void Show(string zone, ShowOptions options)
        {
            if (options != null && options.resultCallback != null) options.resultCallback(result);
        }
    }
}
