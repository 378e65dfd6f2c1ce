// Stand-in for the Facebook SDK (Facebook.Unity): init, app activation and the deferred app link,
// which the host sets in FB.deferredAppLink (none by default).
using System;
using UnityEngine;

namespace Facebook.Unity
{
    public interface IAppLinkResult
    {
        string TargetUrl { get; }
    }

    public static class FB
    {
        public static string deferredAppLink;

        public static bool IsInitialized { get; private set; }

        public static void Init(Action onInitComplete)
        {
            IsInitialized = true;
            Debug.Log("[Facebook] initialized");
            onInitComplete?.Invoke();
        }

        /// <summary>
        /// Only prints; the Facebook SDK logs an app activation event to Facebook here.
        /// </summary>
        public static void ActivateApp()
        {
            Debug.Log("[Facebook] app activated");
        }

        private class AppLinkResult : IAppLinkResult
        {
            public string TargetUrl { get; set; }
        }

        public static class Mobile
        {
            public static void FetchDeferredAppLinkData(Action<IAppLinkResult> callback)
            {
                Debug.Log("[Facebook] deferred app link: " + (deferredAppLink ?? "none"));
                callback?.Invoke(new AppLinkResult { TargetUrl = deferredAppLink });
            }
        }

        internal static void Reset()
        {
            IsInitialized = false;
            deferredAppLink = null;
        }
    }
}
