// Stand-in for the Facebook SDK for Unity (Facebook.Unity). Nothing reaches Facebook: initializing
// and logging in always succeed here, and the host can hide and show the game as the SDK's own UI
// would.
using System.Collections.Generic;

namespace Facebook.Unity
{
    public delegate void InitDelegate();

    public delegate void HideUnityDelegate(bool isUnityShown);

    public static class FB
    {
        static HideUnityDelegate onHideUnity;

        public static bool IsInitialized { get; private set; }
        public static bool IsLoggedIn { get; private set; }
        public static int initCount;
        public static int activateCount;
        public static List<string> askedPermissions;

        public static void Init(InitDelegate onInitComplete, HideUnityDelegate onHideUnity)
        {
            initCount++;
            IsInitialized = true;
            FB.onHideUnity = onHideUnity;
            onInitComplete();
        }

        public static void ActivateApp() => activateCount++;

        public static void LogInWithReadPermissions(IEnumerable<string> permissions)
        {
            askedPermissions = new List<string>(permissions);
            IsLoggedIn = true;
        }

        public static void LogOut() => IsLoggedIn = false;

        /// <summary>
        /// For the host: the SDK's UI covers the game (false) or leaves it (true).
        /// </summary>
        public static void ShowGame(bool isUnityShown) => onHideUnity(isUnityShown);

        internal static void Reset()
        {
            IsInitialized = IsLoggedIn = false;
            initCount = activateCount = 0;
            askedPermissions = null;
            onHideUnity = null;
        }
    }
}
