// Stands in for the Unity Ads service (UnityEngine.Advertisements): ready after Initialize; Show prints and reports showResult (Finished unless a test sets another).
using System;

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions
    {
        public bool pause { get; set; }
        public Action<ShowResult> resultCallback { get; set; }
    }

    public static class Advertisement
    {
        public static bool allowPrecache { get; set; }
        public static bool isSupported => true;
        public static bool isInitialized { get; private set; }
        public static ShowResult showResult = ShowResult.Finished;
        public static void Initialize(string appId, bool testMode = false) { isInitialized = true; }
        public static bool isReady(string zoneId = null) => isInitialized;
        /// <summary>
        /// Show calls the callback at once with showResult and ignores pause, where Unity Ads
        /// reports only after the ad closes.
        /// </summary>
        public static void Show(string zoneId = null, ShowOptions options = null)
        {
            Console.WriteLine("Advertisement: show " + (zoneId ?? "default zone"));
            if (options != null && options.resultCallback != null) options.resultCallback(showResult);
        }
        internal static void Clear() { isInitialized = false; showResult = ShowResult.Finished; }
    }
}
