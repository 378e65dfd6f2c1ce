using BI.Save;
using UnityEngine;
using UnityEngine.Events;
using Xunit;

// Merging saves: each field's rule, local settings, and the cloud copy met at load.
public class SaveRulesTests
{
    // One stored string; hold keeps the load unanswered until the test answers it.
    class Store : ISaveService
    {
        public string data;
        public bool hold;
        public int saves;
        public UnityAction<string> pending;

        public void Load(UnityAction<string> loaded)
        {
            if (hold)
            {
                pending = loaded;
            }
            else
            {
                loaded(data);
            }
        }

        public void Save(string data)
        {
            this.data = data;
            saves++;
        }
    }

    static int Level(Store store)
    {
        return JsonUtility.FromJson<CloudSaveData>(store.data).maxLevelID;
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
        Assert.Equal((7, 2), (mine.rewardedLevelsSaveData.lastRewardedLevelPlayed, mine.rewardedLevelsSaveData.rewardedLevelPlayedTodayCount));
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

    // At the next start the local copy loads, the cloud copy merges in; only a higher cloud level
    // is a newer save, and the cloud ends with the merged progress.
    [Theory]
    [InlineData(12, 15)]
    [InlineData(15, 12)]
    public void CloudCopyMergesAtLoadAndReportsANewerSave(int localLevel, int cloudLevel)
    {
        Kit.Fresh();
        var local = new Store();
        PlayerSave first = Kit.Save();
        ((IPlayerSave)first).Initialize(null, local);
        first.maxLevelID = localLevel;
        first.soundsEnabled = false;

        var cloud = new Store { data = JsonUtility.ToJson(new CloudSaveData { maxLevelID = cloudLevel, uaSource = "link" }) };
        PlayerSave save = Kit.Save();
        int newer = 0;
        save.OnNewerSave += () => newer++;
        ((IPlayerSave)save).Initialize(cloud, local);

        Assert.Equal(cloudLevel > localLevel ? 1 : 0, newer);
        Assert.Equal((15, "link", false), (save.maxLevelID, save.uaSource, save.soundsEnabled));
        Assert.Equal(15, Level(cloud));
        Assert.Contains("link", local.data);
    }

    // Nothing reaches the cloud before its copy has loaded and merged, so a stale device never
    // overwrites newer progress.
    [Fact]
    public void NothingIsWrittenToTheCloudBeforeItsCopyLoads()
    {
        Kit.Fresh();
        var cloud = new Store { hold = true, data = JsonUtility.ToJson(new CloudSaveData { maxLevelID = 20 }) };
        PlayerSave save = Kit.Save();
        ((IPlayerSave)save).Initialize(cloud, new Store());
        save.maxLevelID = 5;
        Assert.Equal(0, cloud.saves);

        cloud.pending(cloud.data);
        save.maxLevelID = save.maxLevelID + 1;
        Assert.Equal(21, Level(cloud));
    }
}
