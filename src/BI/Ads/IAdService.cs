using UnityEngine.Events;

namespace BI.Ads
{
    public interface IAdService
    {
        bool isAdReady { get; }
        bool isRewardedVideoReady { get; }
        event UnityAction OnAdClose;
        event UnityAction OnRewardedFinish;
        bool ShowAd();
        bool ShowRewardedVideo();
    }
}
