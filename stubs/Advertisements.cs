// Stand-in for the Unity Ads SDK (UnityEngine.Advertisements). No ad is fetched or shown: the host
// says whether an ad is ready and how the player leaves it; by default it is ready and watched to
// the end.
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
        public System.Action<ShowResult> resultCallback;
    }

    public static class Advertisement
    {
        public static bool ready = true;
        public static ShowResult result = ShowResult.Finished;
        public static string lastPlacementId;

        public static bool IsReady() => ready;

        public static void Show(string placementId, ShowOptions options)
        {
            lastPlacementId = placementId;
            options.resultCallback?.Invoke(result);
        }
    }
}
