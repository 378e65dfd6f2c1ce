/*
 * End-to-end tests that drive the whole game through the Game and Player helpers. Each test starts
 * a run, taps or presses UI objects found by path and advances play time. It then asserts on the
 * save, the level info, the visible UI and the log lines written to Game.Out. Game.Save is edited
 * mid-run to set up states such as a higher maximum level. Relaunch or a second Start take a setup
 * callback that changes the locale, installed packages or server contents. The helpers Angle and
 * Layout turn a rotation and a level's tiles into values the assertions can compare.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Plays the game from the host's start, one part of it per test (see GameDriver.cs).
public class PlayTests
{
    /// <summary>
    /// Gives the distance of the z rotation from zero, folded into 0 to 180 whatever the sign or
    /// number of turns. For example, z = 350 gives 180 - |350 - 180| = 10, and z = 180 gives 180.
    /// </summary>
    static float Angle(Transform t) => 180 - System.Math.Abs(System.Math.Abs(t.localEulerAngles.z % 360) - 180);

    static string SpriteOf(string path) => Game.Ui<Image>(path).sprite.name;

    [Fact]
    public void StartLoadsTheSaveAndShowsItsLevelReadyToPlay()
    {
        Game.Start();
        Game.Save.maxLevelID = 4;
        Game.Relaunch();
        // Level IDs start at zero while the label counts from one, so a saved maximum of 4 opens
        // on ID 4 and shows "#5".
        Assert.Equal(4, Game.Info.currentLevelID);
        Assert.Equal("#5", Game.Ui<Text>("LevelNumber").text);
        Transform tiles = Game.Ui("Map(Clone)/Tiles").transform;
        Assert.Equal(Kit.Tiles(Game.Map).Count(), tiles.childCount);
        Assert.All(tiles.Cast<Transform>(), t => Assert.Equal(Vector3.one, t.localScale));
        Assert.True(Game.Interactable("MenuButton") && Game.Interactable("Restart") && Game.Interactable("Previous"));
    }

    [Fact]
    public void ATapTurnsTheTileAndRelightsTheMapByDistance()
    {
        Game.Start();
        TileView wire = Game.Tile(3, 1), cross = Game.Tile(3, 2), source = Game.Tile(3, 0);
        Assert.False(wire.hasEnergy);
        // The model changes at once: rotation becomes 2 and the neighbour at (3, 2) already has
        // energy. The views light up later one after another, the tile nearer the source at (3, 0)
        // first.
        Game.Tap(wire.gameObject, 0);
        Assert.Equal(2, Game.Map.GetTile(3, 1).rotation);
        Assert.True(Game.Map.GetTile(3, 2).hasEnergy);
        Game.Until(() => wire.hasEnergy);
        Assert.False(cross.hasEnergy);
        Game.Until(() => cross.hasEnergy);
        // Model rotation 2 shows as the Wires child turned 180 degrees, within 1 degree.
        Assert.Equal(180, Angle(wire.transform.Find("Wires")), 1);
        Assert.EndsWith("_on", cross.transform.Find("Wires").GetComponent<SpriteRenderer>().sprite.name);

        // A source does not turn: it shakes and settles.
        Game.Tap(source.gameObject, 0);
        Game.Until(() => Angle(source.transform) > 1, 2);
        Player.Run(1);
        // One more second later the source is upright again, and its model rotation never left 0.
        Assert.Equal(0, Angle(source.transform), 1);
        Assert.Equal(0, Game.Map.GetTile(3, 0).rotation);
    }

    [Fact]
    public void SolvingTheFirstLevelSavesAndReportsItAndATapStartsTheNext()
    {
        Game.Start();
        Game.Tap("MenuButton");
        Game.Tap("GPS");
        Game.Tap("MenuButton", 1);
        Game.Solve();
        // Right after the solve some win circle renderer is enabled. Saving and reporting are
        // checked only after two more seconds of play.
        Assert.Contains(Game.Ui("Circles").GetComponentsInChildren<SpriteRenderer>(), r => r.enabled);
        Player.Run(2);
        Assert.Equal(1, Game.Save.maxLevelID);
        // The event carries the ID of the level just won (0). The leaderboard gets score 1,
        // matching the new saved maximum.
        Assert.Contains("[Analytics] event gameplayFinished currentLevelID=0", Game.Out);
        Assert.Contains("[PlayGames] score 1 for " + LeaderboardsIDcontainer.LEADERBOARD_ID + " reported", Game.Out);
        Assert.Equal(1, Game.Ui<Text>("InvertedLevelNumber").color.a);
        Assert.False(Game.Interactable("MenuButton"));

        // While the win is shown the menu button is inert, and a tap on the touch panel moves on
        // to the next level with won cleared.
        Game.Tap("TouchPanel", 3);
        Assert.Equal(1, Game.Info.currentLevelID);
        Assert.False(Game.Info.won);
        Assert.Equal("#2", Game.Ui<Text>("LevelNumber").text);
    }

    [Fact]
    public void LevelButtonsStepFasterJumpOnLongPressRestartAndMirrorInArabic()
    {
        Game.Start();
        Game.Save.maxLevelID = 40;
        // Quick taps add up: eleven steps of one, then steps of two.
        for (int i = 0; i < 12; i++)
        {
            Game.Tap("Next", 0.1f);
        }
        Player.Run(3);
        // Twelve quick taps from level 0: eleven steps of one reach 11 and the twelfth steps two,
        // giving 13.
        Assert.Equal(13, Game.Info.currentLevelID);
        // A long press on Previous jumps straight to level 0 instead of stepping.
        Game.Press("Previous", 1);
        Player.Run(3);
        Assert.Equal(0, Game.Info.currentLevelID);
        MapModel map = Game.Map;
        string layout = Layout();
        // Restart builds a new MapModel object, but with the same level and the same layout
        // string.
        Game.Tap("Restart", 3);
        Assert.NotSame(map, Game.Map);
        Assert.Equal((0, layout), (Game.Info.currentLevelID, Layout()));
        // A long press on Next jumps to the saved maximum, 40.
        Game.Press("Next", 1);
        Player.Run(3);
        Assert.Equal(40, Game.Info.currentLevelID);
        // The larger steps stop at the saved maximum: eleven ones reach 51, then 52, not 53.
        Game.Save.maxLevelID = 52;
        for (int i = 0; i < 12; i++)
        {
            Game.Tap("Next", 0.1f);
        }
        Player.Run(3);
        Assert.Equal(52, Game.Info.currentLevelID);

        // Under the Arabic locale a tap on Next lowers the level from 52 to 51.
        Game.Relaunch(() => PreciseLocale.languageOverride = "ar_EG");
        Game.Tap("Next", 3);
        Assert.Equal(51, Game.Info.currentLevelID);
    }

    [Fact]
    public void MenuSlidesInItsPanelsAndATapOutsideClosesIt()
    {
        Game.Start();
        Game.Tap("MenuButton", 1);
        // Opening the menu makes the top panel fully opaque and its buttons interactable. Without
        // the Facebook app installed, the Facebook button opens the web page.
        Assert.Equal(1, Game.Ui<CanvasGroup>("TopPanel").alpha);
        Assert.True(Game.Interactable("Leaderboards"));
        Game.Tap("Facebook");
        Assert.Contains("OpenURL https://www.facebook.com/", Game.Out);

        // A tap outside closes the menu: the panel fades to 0, its buttons become inert and slide
        // to negative x, and the level does not change.
        Game.Tap("TouchPanel", 1);
        Assert.Equal(0, Game.Ui<CanvasGroup>("TopPanel").alpha);
        Assert.False(Game.Interactable("Leaderboards"));
        Assert.True(Game.Ui("Facebook").transform.position.x < 0);
        Assert.Equal(0, Game.Info.currentLevelID);

        // Opened while the winning move plays, the menu closes with a tap once the win has played;
        // the next tap starts level 1.
        Game.Solve("MenuButton");
        Player.Run(3);
        Game.Tap("TouchPanel", 1);
        Game.Tap("TouchPanel", 3);
        Assert.Equal(1, Game.Info.currentLevelID);

        // Once the Facebook app's package is reported installed, the same button opens the app's
        // page link instead.
        Game.Relaunch(() => Android.Device.installedPackages.Add("com.facebook.katana"));
        Game.Tap("MenuButton", 1);
        Game.Tap("Facebook");
        Assert.Contains("OpenURL fb://page/", Game.Out);
    }

    [Fact]
    public void SoundButtonsPickTheMixerSnapshotAndAreKeptInTheSave()
    {
        Game.Start();
        Game.Tap("MenuButton", 1);
        // Music off with effects on selects the SFX snapshot. The Sound button then turns effects
        // off (snapshot None), and a second tap turns them back on, ending at music off with
        // effects on.
        Game.Tap("Music");
        Assert.Contains("Snapshot_SFX TransitionTo", Game.Out);
        Game.Tap("BottomPanel/Sound");
        Assert.Contains("Snapshot_None TransitionTo", Game.Out);
        Game.Tap("BottomPanel/Sound");
        Assert.False(Game.Save.musicEnabled);

        // After a relaunch the saved choice is applied again: the SFX snapshot, never Both, with
        // matching button sprites.
        Game.Relaunch();
        Assert.Contains("Snapshot_SFX TransitionTo", Game.Out);
        Assert.DoesNotContain("Snapshot_Both", Game.Out);
        Assert.Equal("music_off", SpriteOf("Music"));
        Assert.Equal("effects_on", SpriteOf("Effects"));
    }

    [Fact]
    public void LeaderboardsShowTheErrorOfAFailedSignInOrTheBoardAndTheToggleSignsOut()
    {
        // With the platform offline, sign-in fails: an error window opens, no loader window is
        // left behind, and Ok closes the error window.
        Game.Start(() => PlayGames.PlayGamesPlatform.offline = true);
        Game.Tap("MenuButton", 1);
        Game.Tap("Leaderboards");
        Assert.Equal("ErrorWindow(Clone)", Game.Top);
        Assert.Null(Game.Ui("LoaderWindow(Clone)"));
        Game.Tap("ErrorWindow(Clone)/Ok");
        Assert.Null(Game.Top);

        PlayGames.PlayGamesPlatform.offline = false;
        // Online, the leaderboard UI opens under a loader window and GPS shows signed in. Tapping
        // GPS signs out, and the save stops automatic sign-in.
        Game.Tap("Leaderboards");
        Assert.Contains("[PlayGames] leaderboards UI", Game.Out);
        Assert.Equal("LoaderWindow(Clone)", Game.Top);
        Assert.Equal("gps_on", SpriteOf("GPS"));
        Game.Tap("GPS");
        Assert.False(PlayGames.PlayGamesPlatform.isAuthenticated);
        Assert.Equal("gps_off", SpriteOf("GPS"));
        Assert.False(Game.Save.autoAuthenticateSocial);
    }

    [Fact]
    public void ShareAfterAWinShowsTheLogoTakesAScreenshotAndSharesIt()
    {
        Game.Start();
        Game.Solve();
        Player.Run(2);
        // Sharing shows the logo and puts up a loader window. It also writes a non-empty
        // screenshot.png into the run's directory and opens the share sheet.
        Game.Tap("Share");
        Assert.True(Game.Ui<Image>("Logo").color.a > 0);
        Assert.Equal("LoaderWindow(Clone)", Game.Top);
        Assert.True(new FileInfo(Path.Combine(Game.dir, "screenshot.png")).Length > 0);
        Assert.Contains("[Device] share sheet: ", Game.Out);
    }

    [Fact]
    public void RateWindowComesOnTheSecondLevelChangeAndTheIAPWindowAfterAnAd()
    {
        Game.Start();
        Game.Save.maxLevelID = 9;
        // With maximum 9 the level can move forward. The rate window does not come on the first
        // level change, only on the second.
        Game.Tap("Next", 3);
        Assert.Null(Game.Top);
        Game.Tap("Next", 3);
        Assert.Equal("RateWindow(Clone)", Game.Top);
        Game.Tap("RateWindow(Clone)/Give5");
        // Give5 opens the store page, turns the rate message off in the save and closes the
        // window.
        Assert.Contains("OpenURL market://details?id=", Game.Out);
        Assert.False(Game.Save.rateMessageEnabled);
        Assert.Null(Game.Top);

        // Coming back to the app asks for an ad; the show rate is 3.
        for (int i = 0; i < 3; i++)
        {
            // Checked before each focus cycle, so the interstitial appears only after the third
            // return, matching a show rate of 3.
            Assert.DoesNotContain("[Ads] showing Interstitial", Game.Out);
            Player.Focus(false);
            Player.Focus(true);
            Player.Run(0.1f);
        }
        Assert.Contains("[Ads] showing Interstitial", Game.Out);
        Assert.Null(Game.Top);
        // The IAP window is not up right after the ad but appears after 1.5 more seconds. Never
        // turns it off in the save.
        Player.Run(1.5f);
        Assert.Equal("IAPWindow(Clone)", Game.Top);
        Game.Tap("IAPWindow(Clone)/Never");
        Assert.False(Game.Save.iapWindowEnabled);
        Assert.Null(Game.Top);
    }

    [Fact]
    public void RemoveAdsStaysWhenTheStoreAnswersUnpaid()
    {
        Game.Start();
        Game.Tap("MenuButton", 1);
        Game.Tap("RemoveAds");
        // Before answerPaid is set the purchase is logged as not paid: noAds stays false and the
        // button stays. Once the store answers paid, noAds is saved and the button is destroyed.
        Assert.Contains("[Store] purchase of no_ads: not paid", Game.Out);
        Assert.False(Game.Save.noAds);
        Assert.NotNull(Game.Ui("RemoveAds"));

        Billing.Store.answerPaid = true;
        Game.Tap("RemoveAds");
        Assert.True(Game.Save.noAds);
        Assert.Null(Game.Ui("RemoveAds"));
    }

    [Fact]
    public void RewardedBannerAfterAWinPlaysAVideoThenTheRewardedLevel()
    {
        Game.Start();
        Game.Save.maxLevelID = 3;
        Player.Run(20);
        Game.Solve();
        Player.Run(1);
        Assert.True(Game.Ui<Image>("Rewarded/Fill").fillAmount > 0);
        // After the win, the rewarded banner's fill has started. Tapping it plays a rewarded
        // video, then opens special level 200001 with a DirectionHex map and marks it played in
        // the save.
        Game.Tap("Rewarded");
        Assert.Contains("[Ads] showing RewardedVideo", Game.Out);
        Player.Run(3);
        Assert.True(Game.Info.special);
        Assert.Equal(200001, Game.Info.currentLevelID);
        Assert.Equal(typeof(DirectionHex), Game.Map.type);
        Assert.True(Game.Save.GetSpecialLevelPlayed(200001));
    }

    [Fact]
    public void NotificationsRemindOfTheSpecialLevelsAndAClickOpensOne()
    {
        Game.Start();
        var scheduled = UTNotifications.Manager.Instance.scheduled;
        Assert.Contains(scheduled, n => n.title == "A special level is waiting");
        // Clicking the "New special level" notification opens special level 100002, and the save
        // records the click under that level ID.
        UTNotifications.Manager.Click(scheduled.First(n => n.title == "New special level").id);
        Player.Run(3);
        Assert.True(Game.Info.special);
        Assert.Equal(100002, Game.Info.currentLevelID);
        Assert.Equal(typeof(DirectionHex), Game.Map.type);
        Assert.True(Game.Save.GetNotificationClicked(100002));
        // A special level is outside the level sequence: winning it leaves the maximum as it was.
        Game.Solve();
        Player.Run(2);
        Assert.Equal(0, Game.Save.maxLevelID);
    }

    [Fact]
    public void AHigherCloudSaveFromAnotherDeviceOffersToLoadIt()
    {
        Game.Start();
        Game.Tap("MenuButton", 1);
        // The first run signs in and raises the maximum to 6, leaving a cloud save in its
        // savedgames folder. The next Start copies those files into its own directory through the
        // setup callback.
        Game.Tap("GPS");
        Game.Save.maxLevelID = 6;
        string cloud = Path.Combine(Game.dir, "savedgames");

        Game.Start(() => CopyDir(cloud, Path.Combine(Game.dir, "savedgames")));
        // The new run starts at level 0 from its local save. Only signing in finds the higher
        // cloud save and opens the load window, with maximum 6 already in the save; Load then
        // starts level 6.
        Assert.Equal(0, Game.Info.currentLevelID);
        Game.Tap("MenuButton", 1);
        Game.Tap("GPS");
        Assert.Equal("LoadSaveWindow(Clone)", Game.Top);
        Assert.Equal(6, Game.Save.maxLevelID);
        Game.Tap("LoadSaveWindow(Clone)/Load", 3);
        Assert.Equal(6, Game.Info.currentLevelID);
        Assert.Null(Game.Top);
    }

    /// <summary>
    /// Copies only the files at the top of the folder, not subfolders. File.Copy throws if a file
    /// of that name already exists in the target.
    /// </summary>
    static void CopyDir(string from, string to)
    {
        Directory.CreateDirectory(to);
        foreach (string f in Directory.GetFiles(from))
        {
            File.Copy(f, Path.Combine(to, Path.GetFileName(f)));
        }
    }

    [Fact]
    public void RemoteConfigIsFetchedEveryTenMinutesAndActivatedAtALevelStart()
    {
        // The server's show rate 1 is active from the start. Rate 5 is not used after 60 seconds
        // plus a restart, nor after 600 seconds of Player.Run alone; only the restart after that
        // takes it up.
        Game.Start(() => Kit.Server(new { interstitialShowRate = "1" }));
        var ads = (BI.Ads.MainAdService)Game.Get<BI.Ads.IAdService>();
        Assert.Equal(1, ads.adShowRate);
        Kit.Server(new { interstitialShowRate = "5" });
        Player.Run(60);
        Game.Tap("Restart", 3);
        Assert.Equal(1, ads.adShowRate);
        Player.Run(540);
        Assert.Equal(1, ads.adShowRate);
        Game.Tap("Restart", 3);
        Assert.Equal(5, ads.adShowRate);
    }

    [Fact]
    public void CrossPromoPicksAWeightedEntryCachesItsImagesAndShowsMiniThenFull()
    {
        // The entry with weight 0 is not chosen, so com.b.one is. Its mini image from the server
        // is 2 pixels wide.
        Game.Start(() => Kit.Promos(("com.b.one", 1), ("com.a.zero", 0)));
        Game.Tap("MenuButton", 1);
        Assert.Equal(2, Game.Ui<Image>("CrossPromoMini").sprite.texture.width);

        // The chosen promo's images are gone from the server: the cached ones show.
        Game.Relaunch(() => Directory.Delete(Path.Combine(Game.dir, "server", "com.b.one"), true));
        // On relaunch the full window opens by itself with the cached 3-pixel-wide image. Play
        // opens the store link and records the click by bundle ID.
        Assert.Equal("CrossPromoWindow(Clone)", Game.Top);
        Assert.Equal(3, Game.Ui<Image>("CrossPromoWindow(Clone)/Promo").sprite.texture.width);
        Game.Tap("CrossPromoWindow(Clone)/Play");
        Assert.Contains("OpenURL market://com.b.one", Game.Out);
        Assert.True(Game.Save.GetCrossPromoClicked("com.b.one"));
    }

    [Fact]
    public void ArabicDeviceGetsArabicLabelsInRightToLeftOrder()
    {
        Game.Start(() => PreciseLocale.languageOverride = "ar_EG");
        // Compared exactly, including the platform's line ending at the end.
        Assert.Equal("!يفاضإ ىوتسم" + System.Environment.NewLine, Game.Ui<Text>("Rewarded/Label").text);
    }

    [Fact]
    public void InstallSourceIsSavedAndReportedTenSecondsAfterTheStartOrAtOnceFromFacebook()
    {
        Game.Start();
        // A dynamic link is reported as an analytics event at once. The install source is neither
        // reported nor saved at 4.5 seconds, but one second later it is both.
        Firebase.DynamicLinks.DynamicLinks.Deliver("https://game.page.link/?origin=promo");
        Assert.Contains("[Analytics] event deepLinkSourceOpen deepLinkOrigin=promo", Game.Out);
        Player.Run(4.5f);
        Assert.DoesNotContain("UASource", Game.Out);
        Assert.Equal("", Game.Save.uaSource);
        Player.Run(1);
        Assert.Contains("[Analytics] user property UASource=promo", Game.Out);
        Assert.Equal("promo", Game.Save.uaSource);

        // A Facebook deferred link is saved at once, and a later dynamic link does not replace it.
        Game.Start(() => Facebook.Unity.FB.deferredAppLink = "https://fb.me/app?origin=fb_ads");
        Assert.Equal("fb_ads", Game.Save.uaSource);
        Firebase.DynamicLinks.DynamicLinks.Deliver("https://game.page.link/?origin=promo");
        // Six seconds on, the reported property is still the deferred link's origin, fb_ads.
        Player.Run(6);
        Assert.Contains("[Analytics] user property UASource=fb_ads", Game.Out);
        Assert.Equal("fb_ads", Game.Save.uaSource);
    }

    [Fact]
    public void BackClosesTheMenuThenAsksToQuitAndClosesThatWindow()
    {
        Game.Start();
        Game.Tap("MenuButton", 1);
        // Back first closes the open menu without opening any window. The next Back asks to quit,
        // and one more closes the quit window and destroys it.
        Game.Back(1);
        Assert.Equal(0, Game.Ui<CanvasGroup>("TopPanel").alpha);
        Assert.Null(Game.Top);
        Game.Back();
        Assert.Equal("QuitWindow(Clone)", Game.Top);
        Game.Back();
        Assert.Null(Game.Top);
        Assert.Null(Game.Ui("QuitWindow(Clone)"));
    }

    [Fact]
    public void BakedLevelsAreMirroredAndGeneratedOnesSkipBannedSeedsAndAllCanBeWon()
    {
        Game.Start();
        Assert.Equal(new Point2D(7, 4), Game.Map.size);
        Game.Save.maxLevelID = 571;
        // One tap on Next from level 0 gives level 1, a 6-wide map whose tile at column x matches
        // the type at 5 - x (0 with 5, 1 with 4, 2 with 3). A missing partner gives null and
        // fails.
        Game.Tap("Next", 3);
        MapModel map = Game.Map;
        Assert.Equal(new Point2D(6, 5), map.size);
        Assert.All(Kit.Tiles(map), t => Assert.Equal(t.tileType, map.GetTile(5 - t.position.x, t.position.y)?.tileType));
        Game.Solve();

        Player.Run(2);
        // A long press jumps to maximum 571, a generated 6 by 8 map.
        Game.Press("Next", 1);
        Player.Run(3);
        Assert.Equal(new Point2D(6, 8), Game.Map.size);
        // Seed 570 is banned, so level 570 is made from seed 571 too.
        string layout = Layout();
        Game.Tap("Previous", 3);
        Assert.Equal(570, Game.Info.currentLevelID);
        Assert.Equal(layout, Layout());
        // Solving here, and level 1 above, checks that both baked and generated levels can be won.
        Game.Solve();
    }

    /// <summary>
    /// Fingerprints a level as one string: each tile's position, type, rotation and connections, in
    /// the order Kit.Tiles gives them. Two maps compare equal only with the same tiles in the same
    /// order.
    /// </summary>
    static string Layout() => string.Join(" ", Kit.Tiles(Game.Map).Select(t => $"{t.position.x},{t.position.y}{t.tileType}{t.rotation}" + string.Concat(t.connections.Select(c => c.x + ":" + c.y))));

    [Fact]
    public void EachLevelHasThePaletteOfItsSeedAndSpecialLevelsTheSpecialOne()
    {
        ColorConfigContainer colors = Scenes.Load(ScriptableObject.CreateInstance<ColorConfigContainer>(), "ColorConfigContainer");
        Game.Start();
        Game.Save.maxLevelID = 5;
        Game.Press("Next", 1);
        Player.Run(3);
        // Rebuilds the expected palette from seed 5 with a single Range over the palette count.
        // InitState resets the one shared generator, so it runs only after the level has loaded.
        Random.InitState(5);
        ColorConfig palette = colors.colorConfigs[Random.Range(0, colors.colorConfigs.Count)];
        Material background = Game.Ui<MeshRenderer>("Background").material;
        Assert.Equal(palette.backgroundTop, background.GetColor("_TopColor"));
        Assert.Equal(palette.backgroundBottom, background.GetColor("_BottomColor"));
        // At least one Wires renderer must have the palette's foreground colour, compared with
        // Color's near-equality.
        Assert.Contains(Game.Ui("Tiles").GetComponentsInChildren<SpriteRenderer>(), r => r.name == "Wires" && r.color == palette.foreground);

        // The first scheduled notification opens a special level. That level uses the special
        // palette, checked on the same background material and on the source icon's foregroundOn
        // colour.
        UTNotifications.Manager.Click(UTNotifications.Manager.Instance.scheduled[0].id);
        Player.Run(3);
        Assert.Equal(colors.specialColorConfig.backgroundTop, background.GetColor("_TopColor"));
        Assert.Equal(colors.specialColorConfig.foregroundOn, Game.Ui("Map(Clone)/Tiles").GetComponentsInChildren<SpriteRenderer>().First(r => r.name == "Icon" && r.sprite && r.sprite.name == "source").color);
    }
}
