// Stand-in for the ad network SDK: an interstitial and a rewarded video are ready after Initialize;
// showing one prints it and reports closed / finished after one second of frames.
using System;
using System.Collections;
using UnityEngine;

namespace Advertising
{
    public enum AdType { Interstitial, RewardedVideo }

    public static class AdNetwork
    {
        private static bool initialized;
        private static AdScreen screen;

        public static event Action InterstitialClosed;
        public static event Action RewardedVideoFinished;

        public static void Initialize(string appKey)
        {
            initialized = true;
            Debug.Log("[Ads] initialized with key " + appKey);
        }

        // One ad at a time; the next is ready as soon as the shown one is gone.
        public static bool IsReady(AdType type)
        {
            return initialized && !screen;
        }

        public static bool Show(AdType type)
        {
            if (!IsReady(type))
            {
                return false;
            }
            Debug.Log("[Ads] showing " + type);
            var go = new GameObject("AdScreen");
            UnityEngine.Object.DontDestroyOnLoad(go);
            screen = go.AddComponent<AdScreen>();
            screen.StartCoroutine(screen.Play(type));
            return true;
        }

        internal static void End(AdType type)
        {
            var shown = screen;
            screen = null;
            if (shown)
            {
                UnityEngine.Object.Destroy(shown.gameObject);
            }
            Debug.Log("[Ads] " + type + (type == AdType.Interstitial ? " closed" : " finished"));
            (type == AdType.Interstitial ? InterstitialClosed : RewardedVideoFinished)?.Invoke();
        }

        internal static void Reset()
        {
            initialized = false;
            screen = null;
            InterstitialClosed = null;
            RewardedVideoFinished = null;
        }
    }

    // The ad on screen: lives for one second of frames, then reports and goes away.
    public class AdScreen : MonoBehaviour
    {
        internal IEnumerator Play(AdType type)
        {
            yield return new WaitForSeconds(1f);
            AdNetwork.End(type);
        }
    }
}
