using System;
using System.Collections.Generic;
using UnityEngine;
using VELREVEL.Backend;
using VELREVEL.Localization;
using Xunit;

// Current level bookkeeping, notification ids, localization and remote config.
public class ServiceRulesTests
{
    // A special level shows its own id; the next level change ends it and returns to the level
    // played before, whatever value the change carries.
    [Fact]
    public void SpecialLevelEndsAtTheNextLevelChange()
    {
        var info = new CurrentGameplayInfo();
        info.Initialize(7);
        int changes = 0;
        info.Changed = () => changes++;
        info.ActivateSpecial(100001);
        Assert.Equal(100001, info.currentLevelID);

        info.currentLevelID += 1;
        Assert.False(info.special);
        Assert.Equal((7, 1, 0), (info.currentLevelID, changes, info.gamesStarted));
    }

    // Levels below 0 become 0, and only a real change of level is announced.
    [Fact]
    public void LevelIdsClampAtZeroAndAnnounceOnlyChanges()
    {
        var info = new CurrentGameplayInfo();
        info.Initialize(2);
        int changes = 0;
        info.Changed = () => changes++;
        info.currentLevelID -= 5;
        info.currentLevelID -= 1;
        Assert.Equal((0, 1, 1), (info.currentLevelID, changes, info.gamesStarted));
    }

    [Fact]
    public void NotificationIdsGiveBackTheirLevelAndTime()
    {
        var ids = new HashSet<int>();
        foreach (int level in new[] { 0, 5, 100001, 200001 })
        {
            foreach (int hours in new[] { 0, 4, 24, 168 })
            {
                int id = NotificationsUtils.AssembleNotificationID(level, hours);
                Assert.True(ids.Add(id));
                Assert.Equal((level, hours), (NotificationsUtils.GetLevelIdFromNotificationID(id), NotificationsUtils.GetNotificationTimeFromNotificationID(id)));
            }
        }
    }

    // A localization service over the given (language, region, CSV lines) entries, woken for the
    // device language.
    static void Localize(string deviceLanguage, params (string language, string region, string[] lines)[] entries)
    {
        Kit.Fresh();
        PreciseLocale.languageOverride = deviceLanguage;
        var parameters = ScriptableObject.CreateInstance<LocalizationParameters>();
        parameters.localizations = new List<LocalizationData>();
        foreach (var (language, region, lines) in entries)
        {
            parameters.localizations.Add(new LocalizationData { language = language, languageRegion = region, textData = new TextAsset(string.Join(Environment.NewLine, lines)) });
        }
        var holder = new GameObject("Localization");
        holder.SetActive(false);
        Scenes.Set(holder.AddComponent<LocalizationService>(), "parameters", parameters);
        holder.SetActive(true);
    }

    [Fact]
    public void CsvLinesSplitAtTheFirstCommaAndLaterKeysWin()
    {
        Localize("en_US", ("en", "US", new[] { "a,Hello", "\"b\",\"x, y\"", "no comma here", "", "c,{0} of {1}", "a,Bye" }));
        Assert.Equal("Bye", LocalizationService.GetLocalization("a"));
        Assert.Equal("x, y", LocalizationService.GetLocalization("b"));
        Assert.Equal("3 of 5", LocalizationService.GetLocalization("c", false, 3, 5));
        Assert.Equal("no comma here", LocalizationService.GetLocalization("no comma here"));
    }

    // One entry of a language serves every region; among several the region decides; else en_US.
    // Arabic lines come out in right-to-left order, unless asked unchanged.
    [Theory]
    [InlineData("fr_CA", "FR")]
    [InlineData("en_GB", "GB")]
    [InlineData("en_AU", "US")]
    [InlineData("de_DE", "US")]
    [InlineData("ar", "با|دج|")]
    public void TheDeviceLanguagePicksTheTexts(string device, string expected)
    {
        Localize(device, ("fr", "", new[] { "k,FR" }), ("en", "GB", new[] { "k,GB" }), ("en", "US", new[] { "k,US" }), ("ar", "", new[] { "k,اب\\nجد" }));
        Assert.Equal(expected.Replace("|", Environment.NewLine), LocalizationService.GetLocalization("k"));
        Assert.Equal(device == "ar" ? "اب\\nجد" : expected, LocalizationService.GetLocalization("k", true));
    }

    // Listeners hear only activations that changed something.
    [Fact]
    public void RemoteChangesAreAnnouncedOnlyWhenValuesChange()
    {
        Kit.Fresh();
        Kit.Server(new { adFreeLevelNumber = "9" });
        int changes = 0;
        RemoteConfig.OnChange = () => changes++;
        for (int i = 0; i < 2; i++)
        {
            RemoteConfig.Fetch();
            RemoteConfig.ActivateFetched();
        }
        Assert.Equal(1, changes);
    }

    // After one failing call remote config is left alone: every read gives its default and a
    // fetched update is not activated.
    [Fact]
    public void OneFailureLatchesRemoteConfigOff()
    {
        Kit.Fresh();
        Kit.Server(new Dictionary<string, string> { { "level", "9" }, { "rate", "often" } });
        RemoteConfig.Fetch();
        RemoteConfig.ActivateFetched();
        Assert.Equal(9, RemoteConfig.GetInt("level", 1));
        Kit.Server(new Dictionary<string, string> { { "level", "10" } });
        RemoteConfig.Fetch();

        Assert.Equal(3, RemoteConfig.GetInt("rate", 3));
        int changes = 0;
        RemoteConfig.OnChange = () => changes++;
        RemoteConfig.ActivateFetched();
        Assert.Equal((0, 1), (changes, RemoteConfig.GetInt("level", 1)));
    }
}
