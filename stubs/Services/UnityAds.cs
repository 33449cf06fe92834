// Stand-in for the Unity Ads SDK (UnityEngine.Advertisements); not the real SDK. Showing prints the placement and answers Advertisement.NextResult on the next frame.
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
        public Action<ShowResult> resultCallback { get; set; }
    }

    public static class Advertisement
    {
        static bool initialized;

        // For tests: the result every Show answers (Finished unless a test chooses otherwise); back to Finished on Engine.OnReset.
        public static ShowResult NextResult = ShowResult.Finished;

        static Advertisement()
        {
            Engine.OnReset += Reset;
        }

        static void Reset()
        {
            initialized = false;
            NextResult = ShowResult.Finished;
        }

        public static bool isSupported
        {
            get { return true; }
        }

        public static void Initialize(string gameId, bool testMode)
        {
            initialized = true;
        }

        public static bool IsReady(string placementId)
        {
            return initialized;
        }

        public static void Show(string placementId, ShowOptions options)
        {
            ShowResult result = ShowResult.Failed;
            if (initialized)
            {
                Debug.Log("Unity Ads shown: " + placementId);
                result = NextResult;
            }
            // A video answers once it has played: on the next frame, after Show has returned.
            if (options != null && options.resultCallback != null)
            {
                Action<ShowResult> callback = options.resultCallback;
                Engine.NextFrame(() => callback(result));
            }
        }
    }
}
