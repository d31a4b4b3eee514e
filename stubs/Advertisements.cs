// Plain stand-in for the Unity Ads API as called by src/ (not the SDK): every rewarded ad is
// ready and is watched to the end.
using System;

namespace UnityEngine.Advertisements
{
    public enum ShowResult
    {
        Finished,
        Skipped,
        Failed
    }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback { get; set; }
    }

    public static class Advertisement
    {
        public static bool IsReady(string placementId)
        {
            return true;
        }

        /// <summary>Answers at once with ShowResult.Finished, as a rewarded ad watched to the end.</summary>
        public static void Show(string placementId, ShowOptions showOptions)
        {
            Debug.Log("Ad '" + placementId + "' watched to the end");
            if (showOptions != null && showOptions.resultCallback != null)
            {
                showOptions.resultCallback(ShowResult.Finished);
            }
        }
    }
}
