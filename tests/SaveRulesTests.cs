using BI.Save;
using BI.Social;
using UnityEngine;
using UnityEngine.Events;
using Xunit;

// Merging saves: each field's rule, local settings, and the cloud copy met at load.
public class SaveRulesTests
{
    // A launch on a device with the services InitializePlayerSaveCommand joins: the cloud copy in a
    // Play Games saved game, there only while signed in, and the local copy in PlayerPrefs. The
    // save's own injections are set as the game context would.
    static PlayerSave Launch(string device, SocialService social, UnityAction newer = null)
    {
        PlayerSave save = new GameObject("Save").AddComponent<PlayerSave>();
        save.onPlayerSaveChangeSignal = new OnPlayerSaveChangeSignal();
        save.currentGameplayInfo = new CurrentGameplayInfo { bPlayingMaxLevel = false };
        save.OnNewerSave += newer;
        ((IPlayerSave)save).Initialize(new AndroidCloudSaveService("key", "secret", social), new PlayerPrefsService(device));
        return save;
    }

    static SocialService SignedIn(bool signedIn)
    {
        var social = new SocialService();
        if (signedIn)
        {
            social.Authenticate();
        }
        else
        {
            social.SignOutPlayGames();
        }
        return social;
    }

    static int CloudLevel()
    {
        int level = -1;
        new AndroidCloudSaveService("key", "secret", SignedIn(true)).Load(data => level = JsonUtility.FromJson<CloudSaveData>(data).maxLevelID);
        return level;
    }

    [Fact]
    public void CloudMergeKeepsTheProgressOfBothCopies()
    {
        var mine = new CloudSaveData { maxLevelID = 12, uaSource = "facebook", halfNotificationScheduledCount = 3 };
        mine.rateSaveData.lastRateMessageShown = 5;
        mine.iapWindowSaveData.enabled = false;
        mine.iapWindowSaveData.lastIAPWindowShown = 9;
        mine.notificationsSaveData.SetNotificationClicked(1);
        mine.specialLevelsSaveData.SetSpecialLevelPlayed(100001);
        mine.rewardedLevelsSaveData.lastRewardedLevelPlayed = 7;
        mine.deviceInfoSaveData.SetDeviceUsed("a");

        var other = new CloudSaveData { maxLevelID = 15, noAds = true, halfNotificationScheduledCount = 1 };
        other.rateSaveData.enabled = false;
        other.rateSaveData.lastRateMessageShown = 4;
        other.iapWindowSaveData.lastIAPWindowShown = 10;
        other.notificationsSaveData.notificationsClicked.AddRange(new[] { 2, 1 });
        other.specialLevelsSaveData.specialLevelsPlayed.AddRange(new[] { 100001, 100002 });
        other.rewardedLevelsSaveData.rewardedLevelPlayedTodayCount = 2;
        other.deviceInfoSaveData.devicesUsed.AddRange(new[] { "b", "a" });

        Assert.True(mine.Merge(other));
        Assert.Equal((15, true, "facebook", 3), (mine.maxLevelID, mine.noAds, mine.uaSource, mine.halfNotificationScheduledCount));
        Assert.Equal((false, 5), (mine.rateSaveData.enabled, mine.rateSaveData.lastRateMessageShown));
        Assert.Equal((false, 10), (mine.iapWindowSaveData.enabled, mine.iapWindowSaveData.lastIAPWindowShown));
        Assert.Equal(new[] { 1, 2 }, mine.notificationsSaveData.notificationsClicked);
        Assert.Equal(new[] { 100001, 100002 }, mine.specialLevelsSaveData.specialLevelsPlayed);
        Assert.Equal((7, 0), (mine.rewardedLevelsSaveData.lastRewardedLevelPlayed, mine.rewardedLevelsSaveData.rewardedLevelPlayedTodayCount));
        Assert.Equal(new[] { "a", "b" }, mine.deviceInfoSaveData.devicesUsed);

        string merged = JsonUtility.ToJson(mine);
        Assert.False(mine.Merge(new CloudSaveData { maxLevelID = 14, uaSource = "link" }));
        Assert.Equal(merged.Replace("facebook", "link"), JsonUtility.ToJson(mine));
    }

    [Fact]
    public void LocalMergeTakesTheIncomingSettingsAndKeepsClickedPromos()
    {
        var mine = new LocalSaveData { sounds = false };
        mine.SetCrossPromoClicked("com.a");
        var other = new LocalSaveData { music = false, autoAuthenticateSocial = true };
        other.SetCrossPromoClicked("com.b");

        Assert.False(mine.Merge(other));
        Assert.Equal((true, true, false, true), (mine.sounds, mine.sfx, mine.music, mine.autoAuthenticateSocial));
        Assert.True(mine.GetCrossPromoClicked("com.a") && mine.GetCrossPromoClicked("com.b"));
    }

    // At the next start the local copy loads and the cloud copy merges in; a lower cloud level is
    // no newer save, and the cloud ends with the merged progress.
    [Fact]
    public void CloudCopyMergesAtLoadAndALowerOneIsNoNewerSave()
    {
        Kit.Fresh();
        PlayerSave other = Launch("other", SignedIn(true));
        other.maxLevelID = 12;
        other.uaSource = "link";
        PlayerSave first = Launch("this", SignedIn(false));
        first.maxLevelID = 15;
        first.soundsEnabled = false;

        int newer = 0;
        PlayerSave save = Launch("this", SignedIn(true), () => newer++);
        Assert.Equal((0, 15, "link", false), (newer, save.maxLevelID, save.uaSource, save.soundsEnabled));
        Assert.Equal(15, CloudLevel());
        Assert.Contains("link", PlayerPrefs.GetString("this"));
    }

    // Signed out, nothing reaches the cloud; the cloud copy merges in at sign-in, so a stale device
    // never overwrites newer progress.
    [Fact]
    public void ACloudCopyMissedWhileSignedOutMergesAtSignIn()
    {
        Kit.Fresh();
        Launch("other", SignedIn(true)).maxLevelID = 20;
        SocialService social = SignedIn(false);
        PlayerSave save = Launch("this", social);
        save.maxLevelID = 5;

        social.Authenticate();
        Assert.Equal(20, save.maxLevelID);
        save.maxLevelID = save.maxLevelID + 1;
        Assert.Equal(21, CloudLevel());
    }
}
