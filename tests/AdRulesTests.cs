using System.IO;
using System.Linq;
using BI.Ads;
using BI.Analytics;
using BI.Windows;
using UnityEngine;
using VELREVEL;
using VELREVEL.Backend;
using Xunit;

// Cross-promo selection, rewarded-level gates, and the interstitial, rate and IAP windows.
public class AdRulesTests
{
    class Promo : CrossPromo<RemoteSingleCrossPromoData>
    {
    }

    // Two promoted apps, com.a weighted far above com.b, with images as files under dir/art.
    static void PromoServer(string dir)
    {
        Directory.CreateDirectory(Path.Combine(dir, "art"));
        var apps = new[] { ("com.a", 100f), ("com.b", 1f) }.Select(a =>
        {
            string image = Path.Combine(dir, "art", a.Item1);
            File.WriteAllBytes(image, new Texture2D(3, 2, TextureFormat.RGB24, false).EncodeToPNG());
            File.WriteAllBytes(image + "_mini", new Texture2D(1, 1, TextureFormat.RGB24, false).EncodeToPNG());
            return new { imageURL = "file://" + image, miniImageURL = "file://" + image + "_mini", appURL = "market://" + a.Item1, bundleID = a.Item1, priority = a.Item2 };
        });
        Kit.Server(new { crossPromoJSON = Newtonsoft.Json.JsonConvert.SerializeObject(new { crossPromoDataArray = apps }) });
    }

    // The promo component and its model, as the game starts them, over the server's data.
    static CrossPromoModel StartPromo(PlayerSave save)
    {
        new GameObject("Promo").AddComponent<Promo>();
        var model = new CrossPromoModel { playerSave = save };
        model.Initialize();
        RemoteConfig.Fetch();
        RemoteConfig.ActivateFetched();
        return model;
    }

    [Fact]
    public void PromoPassesOverClickedAppsAndIsReadyOnceItsImagesLoad()
    {
        string dir = Kit.Fresh();
        PromoServer(dir);
        PlayerSave save = Kit.Save();
        save.SetCrossPromoClicked("com.a");
        CrossPromoModel model = StartPromo(save);
        Player.Run(0.2f);
        Assert.True(model.isReady && model.isMiniReady);
        Assert.Equal(("com.b", 3, 1), (model.data.bundleID, model.data.sprite.texture.width, model.data.miniSprite.texture.width));

        save.SetCrossPromoClicked("com.b");
        Assert.False(model.isReady);
        Kit.Server(new { crossPromo_enabled = "false" });
        RemoteConfig.Fetch();
        RemoteConfig.ActivateFetched();
        Assert.Null(model.data);
    }

    // Downloaded images are cached in the data folder and used at once at the next start.
    [Fact]
    public void PromoImagesComeFromTheCacheAtTheNextStart()
    {
        string dir = Kit.Fresh();
        PromoServer(dir);
        StartPromo(Kit.Save());
        Player.Run(0.2f);
        Directory.Delete(Path.Combine(dir, "art"), true);

        Player.Reset();
        Application.persistentDataPath = dir;
        CrossPromoModel model = StartPromo(Kit.Save());
        Assert.True(model.isMiniReady);
        Assert.Equal(("com.a", 3), (model.data.bundleID, model.data.sprite.texture.width));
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
        Assert.Equal(2, Enumerable.Range(0, 50).Select(i => flat.GetRandom()).Distinct().Count());
    }

    // The service over the stored rewarded level, with a 2 s cooldown, 2 won levels of cooldown,
    // a daily limit of 3 and unlocked from level 3.
    static RewardedLevelsService Rewarded(PlayerSave save, CurrentGameplayInfo info, GameplayModelWonSignal won, LevelOrientationSignal orientation)
    {
        var parameters = ScriptableObject.CreateInstance<RewardedLevelsParameters>();
        parameters.rewardedLevelsEnabled = parameters.dailyLimitEnabled = parameters.cooldownInSecondsEnabled = parameters.cooldownInLevelsEnabled = true;
        (parameters.dailyLimit, parameters.cooldownInSeconds, parameters.cooldownInLevels, parameters.rewardedLevelsFreeLevelNumber) = (3, 2, 2, 3);
        var service = Scenes.Set(new GameObject("Rewarded").AddComponent<RewardedLevelsService>(), "parameters", parameters);
        service.levelContainer = Kit.Levels();
        service.playerSave = save;
        service.gameplayModelWonSignal = won;
        service.mainAnalyticsService = new AnalyticsService();
        service.levelOrientationSignal = orientation;
        service.startGameplaySignal = new StartGameplaySignal();
        service.currentGameplayInfo = info;
        service.mainAdService = new MainAdService();
        service.Initialize();
        return service;
    }

    [Fact]
    public void RewardedLevelWaitsForCooldownsAndUnlockThenPlaysOnce()
    {
        Kit.Fresh();
        PlayerSave save = Kit.Save();
        save.maxLevelID = 3;
        var info = new CurrentGameplayInfo();
        info.Initialize(3);
        var won = new GameplayModelWonSignal();
        var orientation = new LevelOrientationSignal();
        int orientations = 0;
        orientation.AddListener(() => orientations++);
        RewardedLevelsService service = Rewarded(save, info, won, orientation);
        won.Dispatch();
        won.Dispatch();
        Player.Run(1.5f);
        Assert.False(service.canShowRewardedLevel);
        Player.Run(0.6f);
        Assert.True(service.canShowRewardedLevel);
        save.maxLevelID = 2;
        Assert.False(service.canShowRewardedLevel);
        save.maxLevelID = 3;

        service.PlayRewardedLevel();
        Assert.False(service.canShowRewardedLevel);
        Player.Run(1.2f);
        Assert.Equal((true, 200001, 1, true), (info.special, info.currentLevelID, orientations, save.GetSpecialLevelPlayed(200001)));
        Player.Run(2.1f);
        won.Dispatch();
        won.Dispatch();
        Assert.False(service.canShowRewardedLevel);
    }

    // The daily limit counts today's levels and banners only; a shown banner restarts the cooldowns.
    [Fact]
    public void RewardedLevelsKeepToTheDailyLimit()
    {
        Kit.Fresh();
        PlayerSave save = Kit.Save();
        save.maxLevelID = 3;
        save.lastRewardedLevelPlayed = Kit.Today;
        save.rewardedLevelPlayedTodayCount = 3;
        var won = new GameplayModelWonSignal();
        RewardedLevelsService service = Rewarded(save, new CurrentGameplayInfo(), won, new LevelOrientationSignal());
        Player.Run(2.1f);
        won.Dispatch();
        won.Dispatch();
        Assert.False(service.canShowRewardedLevel);
        save.lastRewardedLevelPlayed = Kit.Today - 1;
        Assert.True(service.canShowRewardedLevel);

        service.HandleRewardedLevelBannerShown();
        Assert.Equal((Kit.Today, 1), (save.lastRewardedLevelPlayed, save.rewardedLevelPlayedTodayCount));
        Player.Run(2.1f);
        won.Dispatch();
        Assert.False(service.canShowRewardedLevel);
        won.Dispatch();
        Assert.True(service.canShowRewardedLevel);
    }

    // The command with ads from level 5 at the given rate, the IAP window from level 8, and window
    // prefabs for the rate prompt and the IAP window.
    static TryShowAdCommand AdCommand(PlayerSave save, int adRate, out Transform canvas)
    {
        var parameters = ScriptableObject.CreateInstance<GeneralParameters>();
        (parameters.adRate, parameters.adFreeLevelNumber, parameters.iapWindowEnabled, parameters.iapWindowFreeLevelNumber) = (adRate, 5, true, 8);
        var provider = Scenes.Set(new GameObject("Services").AddComponent<GeneralParametersProvider>(), "mGeneralParameters", parameters);
        var ads = new MainAdService();
        provider.Intialize(ads);
        var prefabs = new GameObject("Prefabs");
        prefabs.SetActive(false);
        var rate = new GameObject("Rate");
        var iap = new GameObject("IAP");
        rate.transform.SetParent(prefabs.transform, false);
        iap.transform.SetParent(prefabs.transform, false);
        iap.AddComponent<CanvasGroup>();
        canvas = new GameObject("Canvas").transform;
        var windows = Scenes.Set(new GameObject("Windows").AddComponent<WindowFactory>(), "canvas", canvas, "rateMessageWindowPrefab", rate.AddComponent<Window>(), "iapWindowPrefab", iap.AddComponent<IAPWindow>());
        return new TryShowAdCommand { playerSave = save, generalParametersProvider = provider, adService = ads, analyticsService = new AnalyticsService(), windowFactory = windows };
    }

    static int Shown(Transform canvas, string window)
    {
        int n = 0;
        for (int i = 0; i < canvas.childCount; i++)
        {
            n += canvas.GetChild(i).name == window + "(Clone)" ? 1 : 0;
        }
        return n;
    }

    // From the ad-free level on, the rate prompt comes first, once a day, instead of an ad (not
    // when focus comes back); the interstitial follows the ad rate.
    [Fact]
    public void RatePromptComesOnceADayBeforeTheInterstitials()
    {
        Kit.Fresh();
        PlayerSave save = Kit.Save();
        save.maxLevelID = 5;
        TryShowAdCommand command = AdCommand(save, 3, out Transform canvas);
        int ads = 0;
        command.adService.OnAdClose += () => ads++;
        command.focussRegainedSource = true;
        command.Execute();
        Assert.Equal(0, Shown(canvas, "Rate"));

        command.focussRegainedSource = false;
        command.Execute();
        Assert.Equal((1, Kit.Today), (Shown(canvas, "Rate"), save.lastRateMessageShown));
        command.Execute();
        Player.Run(1.2f);
        Assert.Equal(0, ads);
        command.Execute();
        Player.Run(1.2f);
        Assert.Equal((1, 1), (Shown(canvas, "Rate"), ads));
    }

    // An interstitial (rate prompt off) needs the ad-free level and no purchase; the IAP window
    // opens when it closes, if enabled, not shown today and past its own free level.
    [Theory]
    [InlineData(8, false, true, false, 1, 1)]
    [InlineData(7, false, true, false, 1, 0)]
    [InlineData(8, false, true, true, 1, 0)]
    [InlineData(8, false, false, false, 1, 0)]
    [InlineData(8, true, true, false, 0, 0)]
    [InlineData(4, false, true, false, 0, 0)]
    public void InterstitialAndIAPWindowGates(int level, bool noAds, bool iapEnabled, bool iapShownToday, int ads, int iapWindows)
    {
        Kit.Fresh();
        PlayerSave save = Kit.Save();
        save.maxLevelID = level;
        save.noAds = noAds;
        save.rateMessageEnabled = false;
        save.iapWindowEnabled = iapEnabled;
        save.lastIAPWindowShown = iapShownToday ? Kit.Today : 0;
        TryShowAdCommand command = AdCommand(save, 1, out Transform canvas);
        int closed = 0;
        command.adService.OnAdClose += () => closed++;
        command.Execute();
        Assert.Equal(0, Shown(canvas, "IAP"));
        Player.Run(1.2f);
        Assert.Equal((ads, iapWindows, 0), (closed, Shown(canvas, "IAP"), Shown(canvas, "Rate")));
        Assert.Equal(iapWindows == 1, WindowManager.GetTopWindow() is IAPWindow);
    }
}
