// Stand-in for the Unity Ads SDK (UnityEngine.Advertisements): no ad network. Show prints the
// placement and reports Finished, or the result a test has set, to the caller's callback.
using System;

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback { get; set; }
    }

    public static class Advertisement
    {
        static bool initialized;

        /// <summary>What the next shown ads report; a test may set another result.</summary>
        public static ShowResult result = ShowResult.Finished;

        internal static void Clear()
        {
            initialized = false;
            result = ShowResult.Finished;
        }

        public static void Initialize(string gameId) { initialized = true; }

        public static bool IsReady() { return initialized; }

        public static void Show(string placementId) { Show(placementId, null); }

        public static void Show(string placementId, ShowOptions showOptions)
        {
            Console.WriteLine("Ad shown: " + placementId);
            if (showOptions != null && showOptions.resultCallback != null) showOptions.resultCallback(result);
        }
    }
}
