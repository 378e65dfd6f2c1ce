using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using VELREVEL;
using VELREVEL.Backend;
using Xunit;

// Cross-promo selection, rewarded-level gates, and the interstitial, rate and IAP windows, in the
// game as the host starts it.
public class AdRulesTests
{
    // Apps already clicked or installed are passed over; a clicked promo is no longer ready, and
    // one switched off remotely is gone.
    [Fact]
    public void PromoPassesOverClickedAndInstalledAppsAndGoesWhenSwitchedOff()
    {
        Game.Start(() => Kit.Promos(("com.a", 100), ("com.i", 100), ("com.b", 1)));
        Game.Save.SetCrossPromoClicked("com.a");
        Game.Relaunch(() => Android.Device.installedPackages.Add("com.i"));
        CrossPromoModel model = Game.Get<CrossPromoModel>();
        Assert.True(model.isReady && model.isMiniReady);
        Assert.Equal("com.b", model.data.bundleID);

        Game.Save.SetCrossPromoClicked("com.b");
        Assert.False(model.isReady);
        Kit.Server(new { crossPromo_enabled = "false" });
        RemoteConfig.Fetch();
        RemoteConfig.ActivateFetched();
        Assert.Null(model.data);
    }

    [Fact]
    public void RandomPicksFollowTheWeights()
    {
        Kit.Fresh();
        var weighted = new ModularRandomizer<string>();
        weighted.Add("never", 2, 0f, 0, true);
        weighted.Add("rare", 2, 1f, 0, true);
        weighted.Add("often", 2, 3f, 0, true);
        weighted.Initialize();
        var picks = Enumerable.Range(0, 4000).Select(i => weighted.GetRandom()).ToList();
        Assert.DoesNotContain("never", picks);
        Assert.InRange(picks.Count(p => p == "often"), 2800, 3200);

        var flat = new ModularRandomizer<string>();
        flat.Add("a", 2, 0f, 0, true);
        flat.Add("b", 2, 0f, 0, true);
        flat.Initialize();
        Assert.Equal(2, Enumerable.Range(0, 50).Select(i => flat.GetRandom()).Distinct().Count());
    }

    // The cooldowns, one won level and a time (20 s, then as remote config says), run from the
    // launch and again from each shown banner; rewarded levels unlock at level 3.
    [Fact]
    public void RewardedLevelWaitsForBothCooldownsAndTheUnlockLevel()
    {
        Game.Start(() => Kit.Server(new { rewardedLevelsCooldownInSeconds = "60" }));
        Game.Save.maxLevelID = 3;
        RewardedLevelsService service = Game.Get<RewardedLevelsService>();
        Player.Run(16);
        Assert.False(service.canShowRewardedLevel);
        Game.Solve();
        Player.Run(1);
        Assert.True(Game.Ui<Image>("Rewarded/Fill").fillAmount > 0);
        Assert.False(service.canShowRewardedLevel);

        Game.Tap("TouchPanel", 3);
        Game.Solve();
        Assert.False(service.canShowRewardedLevel);
        Player.Run(60);
        Assert.True(service.canShowRewardedLevel);
        Game.Save.maxLevelID = 2;
        Assert.False(service.canShowRewardedLevel);
    }

    // The daily limit (3) counts today's levels and banners only.
    [Fact]
    public void RewardedLevelsKeepToTheDailyLimit()
    {
        Game.Start();
        IPlayerSave save = Game.Save;
        (save.maxLevelID, save.lastRewardedLevelPlayed, save.rewardedLevelPlayedTodayCount) = (3, Kit.Today, 3);
        Player.Run(16);
        Game.Solve();
        RewardedLevelsService service = Game.Get<RewardedLevelsService>();
        Assert.False(service.canShowRewardedLevel);
        save.lastRewardedLevelPlayed = Kit.Today - 1;
        Assert.True(service.canShowRewardedLevel);

        Player.Run(2);
        Game.Tap("TouchPanel", 3);
        Game.Solve();
        Player.Run(1);
        Assert.Equal((Kit.Today, 1), (save.lastRewardedLevelPlayed, save.rewardedLevelPlayedTodayCount));
    }

    // From the ad-free level (5) on, the rate prompt comes first, once a day, instead of an ad (not
    // when focus comes back); interstitials follow the show rate (3).
    [Fact]
    public void RatePromptComesOnceADayBeforeTheInterstitials()
    {
        Game.Start();
        Game.Save.maxLevelID = 5;
        var tryShowAd = Game.Get<TryShowAdSignal>();
        tryShowAd.Dispatch(true);
        Assert.Null(Game.Top);

        tryShowAd.Dispatch(false);
        Assert.Equal(("RateWindow(Clone)", Kit.Today), (Game.Top, Game.Save.lastRateMessageShown));
        Game.Tap("RateWindow(Clone)/NotNow");
        tryShowAd.Dispatch(false);
        Assert.Null(Game.Top);
        Assert.DoesNotContain("[Ads] showing Interstitial", Game.Out);
        tryShowAd.Dispatch(false);
        Assert.Contains("[Ads] showing Interstitial", Game.Out);
    }

    // An interstitial (rate prompt off, shown at every request) needs the ad-free level (5) and no
    // purchase; the IAP window after it needs its own free level (8), to be enabled and not shown
    // today.
    [Theory]
    [InlineData(7, false, true, false, true)]
    [InlineData(8, false, true, true, true)]
    [InlineData(8, false, false, false, true)]
    [InlineData(8, true, true, false, false)]
    [InlineData(4, false, true, false, false)]
    public void InterstitialAndIAPWindowGates(int level, bool noAds, bool iapEnabled, bool iapShownToday, bool ad)
    {
        Game.Start(() => Kit.Server(new { interstitialShowRate = "1" }));
        IPlayerSave save = Game.Save;
        (save.maxLevelID, save.noAds, save.rateMessageEnabled, save.iapWindowEnabled) = (level, noAds, false, iapEnabled);
        save.lastIAPWindowShown = iapShownToday ? Kit.Today : 0;
        Game.Get<TryShowAdSignal>().Dispatch(false);
        Assert.Equal(ad, Game.Out.Contains("[Ads] showing Interstitial"));
        Player.Run(1.2f);
        Assert.Null(Game.Top);
    }
}
