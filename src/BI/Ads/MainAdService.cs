using Advertising;
using UnityEngine.Events;

namespace BI.Ads
{
    /// <summary>
    /// Ads through the ad network: an interstitial on every adShowRate-th ShowAd request (none when
    /// the rate is 0 or less) and rewarded videos on demand.
    /// </summary>
    public class MainAdService : IAdService
    {
        public int adShowRate = 1;
        private int requests;

        public event UnityAction OnAdClose;
        public event UnityAction OnRewardedFinish;

        public MainAdService()
        {
            AdNetwork.Initialize(AdServicesConstants.APPODEAL_KEY_ANDROID);
            AdNetwork.InterstitialClosed += () => { if (OnAdClose != null) { OnAdClose(); } };
            AdNetwork.RewardedVideoFinished += () => { if (OnRewardedFinish != null) { OnRewardedFinish(); } };
        }

        public bool isAdReady
        {
            get { return AdNetwork.IsReady(AdType.Interstitial); }
        }

        public bool isRewardedVideoReady
        {
            get { return AdNetwork.IsReady(AdType.RewardedVideo); }
        }

        public bool ShowAd()
        {
            requests++;
            return adShowRate > 0 && requests % adShowRate == 0 && AdNetwork.Show(AdType.Interstitial);
        }

        public bool ShowRewardedVideo()
        {
            return AdNetwork.Show(AdType.RewardedVideo);
        }
    }
}
