/*
 * Stores player progress and settings in two data objects, a cloud one and a local one. PlayerSave
 * exposes them through properties and methods; each setter writes the field and then calls
 * SyncCloud or SyncLocal from the base class. The base's change event is forwarded as
 * OnPlayerSaveChangeSignal. When the base reports a newer save, a load-save window is shown only
 * while the player is on the max level. The Merge methods combine another save into this one by
 * keeping maxima, OR-ing flags and taking the union of ID lists.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

public class PlayerSave : BI.Save.BasePlayerSave<CloudSaveData, LocalSaveData>, IPlayerSave
{
    [Inject]
    public OnPlayerSaveChangeSignal onPlayerSaveChangeSignal { get; set; }

    [Inject]
    public CurrentGameplayInfo currentGameplayInfo { get; set; }

    [Inject]
    public WindowFactory windowFactory { get; set; }

    /// <summary>
    /// Hooks the base-class events in Awake, before other code runs on this component; OnDisable
    /// removes both.
    /// </summary>
    void Awake()
    {
        OnChange += OnChangeCallback;
        OnNewerSave += OnNewerSaveCallback;
    }

    void OnDisable()
    {
        OnChange -= OnChangeCallback;
        OnNewerSave -= OnNewerSaveCallback;
    }

    void OnNewerSaveCallback()
    {
        // The load prompt appears only while playing the highest level; otherwise nothing is
        // shown.
        if (currentGameplayInfo.bPlayingMaxLevel)
        {
            var loadSaveWindow = windowFactory.CreateLoadSaveWindow();

            loadSaveWindow.Show();
        }
    }

    void OnChangeCallback()
    {
        onPlayerSaveChangeSignal.Dispatch();
    }
    #region API
    public void SetCrossPromoClicked(string bundleID)
    {
        // Members of this region sync the store their field lives in: localSaveData values call
        // SyncLocal and cloudSaveData values call SyncCloud.
        localSaveData.SetCrossPromoClicked(bundleID);
        SyncLocal();
    }

    public bool GetCrossPromoClicked(string bundleID)
    {
        return localSaveData.GetCrossPromoClicked(bundleID);
    }

    public int GetNotificationClickedCount()
    {
        return cloudSaveData.notificationsSaveData.notificationsClicked.Count;
    }

    public bool GetNotificationClicked(int id)
    {
        return cloudSaveData.notificationsSaveData.GetNotificationClicked(id);
    }

    public void SetNotificationClicked(int id)
    {
        cloudSaveData.notificationsSaveData.SetNotificationClicked(id);
        SyncCloud();
    }

    /// <summary>
    /// Getters only read, and setters write first and then sync, so a read right after a set
    /// returns the new value.
    /// </summary>
    public int halfNotificationScheduledCount
    {
        get
        {
            return cloudSaveData.halfNotificationScheduledCount;
        }

        set
        {
            cloudSaveData.halfNotificationScheduledCount = value;
            SyncCloud();
        }
    }

    public int GetSpecialLevelPlayedCount()
    {
        return cloudSaveData.specialLevelsSaveData.specialLevelsPlayed.Count;
    }

    public bool GetSpecialLevelPlayed(int id)
    {
        return cloudSaveData.specialLevelsSaveData.GetSpecialLevelPlayed(id);
    }

    public void SetSpecialLevelPlayed(int id)
    {
        cloudSaveData.specialLevelsSaveData.SetSpecialLevelPlayed(id);
        SyncCloud();
    }

    public void SetDeviceUsed(string deviceID)
    {
        cloudSaveData.deviceInfoSaveData.SetDeviceUsed(deviceID);
        SyncCloud();
    }

    public int GetDevicesUsedCount()
    {
        return cloudSaveData.deviceInfoSaveData.devicesUsed.Count;
    }

    public int lastRewardedLevelPlayed
    {
        get
        {
            return cloudSaveData.rewardedLevelsSaveData.lastRewardedLevelPlayed;
        }

        set
        {
            cloudSaveData.rewardedLevelsSaveData.lastRewardedLevelPlayed = value;
            SyncCloud();
        }
    }

    public int rewardedLevelPlayedTodayCount
    {
        get
        {
            return cloudSaveData.rewardedLevelsSaveData.rewardedLevelPlayedTodayCount;
        }

        set
        {
            cloudSaveData.rewardedLevelsSaveData.rewardedLevelPlayedTodayCount = value;
            SyncCloud();
        }
    }

    public int maxLevelID
    {
        get
        {
            return cloudSaveData.maxLevelID;
        }

        set
        {
            cloudSaveData.maxLevelID = value;
            SyncCloud();
        }
    }

    public bool noAds
    {
        get
        {
            return cloudSaveData.noAds;
        }

        set
        {
            cloudSaveData.noAds = value;
            SyncCloud();
        }
    }

    public bool soundsEnabled
    {
        get
        {
            return localSaveData.sounds;
        }

        set
        {
            localSaveData.sounds = value;
            SyncLocal();
        }
    }

    public bool sfxEnabled
    {
        get
        {
            return localSaveData.sfx;
        }

        set
        {
            localSaveData.sfx = value;
            SyncLocal();
        }
    }

    public bool musicEnabled
    {
        get
        {
            return localSaveData.music;
        }

        set
        {
            localSaveData.music = value;
            SyncLocal();
        }
    }

    public bool autoAuthenticateSocial
    {
        get
        {
            return localSaveData.autoAuthenticateSocial;
        }

        set
        {
            localSaveData.autoAuthenticateSocial = value;
            SyncLocal();
        }
    }

    public string uaSource
    {
        get
        {
            return cloudSaveData.uaSource;
        }

        set
        {
            cloudSaveData.uaSource = value;
            SyncCloud();
        }
    }

    public bool rateMessageEnabled
    {
        get
        {
            return cloudSaveData.rateSaveData.enabled;
        }

        set
        {
            cloudSaveData.rateSaveData.enabled = value;
            SyncCloud();
        }
    }

    public bool iapWindowEnabled
    {
        get
        {
            return cloudSaveData.iapWindowSaveData.enabled;
        }

        set
        {
            cloudSaveData.iapWindowSaveData.enabled = value;
            SyncCloud();
        }
    }

    public int lastIAPWindowShown
    {
        get
        {
            return cloudSaveData.iapWindowSaveData.lastIAPWindowShown;
        }

        set
        {
            cloudSaveData.iapWindowSaveData.lastIAPWindowShown = value;
            SyncCloud();
        }
    }

    public int lastRateMessageShown
    {
        get
        {
            return cloudSaveData.rateSaveData.lastRateMessageShown;
        }

        set
        {
            cloudSaveData.rateSaveData.lastRateMessageShown = value;
            SyncCloud();
        }
    }

    #endregion

    #region BaseSaveService
    /// <summary>
    /// Explicit interface implementation that passes the cloud and local save services to the base
    /// class in that order.
    /// </summary>
    void IPlayerSave.Initialize(BI.Save.ISaveService cloudSaveService, BI.Save.ISaveService localSaveService)
    {
        base.Initialize(cloudSaveService, localSaveService);
    }

    /// <summary>
    /// Exposes the base OnChange delegate through the interface; assigning it replaces every
    /// handler, including OnChangeCallback added in Awake.
    /// </summary>
    UnityAction IPlayerSave.OnChange
    {
        get
        {
            return OnChange;
        }

        set
        {
            OnChange = value;
        }
    }

    #endregion
}

[System.Serializable]
public class LocalSaveData : BI.Save.BaseSaveData
{
    /// <summary>
    /// Private but serialized, so the clicked bundle IDs persist; SetCrossPromoClicked keeps them
    /// free of duplicates.
    /// </summary>
    [SerializeField]
    List<string> crossPromoClicked = new List<string>();
    public bool autoAuthenticateSocial;
    /// <summary>
    /// Audio toggles default to on for a fresh save.
    /// </summary>
    public bool sounds = true;
    public bool sfx = true;
    public bool music = true;

    /// <summary>
    /// data must be a LocalSaveData, or localData is null. Incoming settings overwrite local ones
    /// outright and cross-promo IDs are unioned. It returns false, so a local merge never reports a
    /// level change.
    /// </summary>
    public override bool Merge(BI.Save.BaseSaveData data)
    {
        LocalSaveData localData = data as LocalSaveData;

        sounds = localData.sounds;
        sfx = localData.sfx;
        music = localData.music;
        autoAuthenticateSocial = localData.autoAuthenticateSocial;

        foreach (string bundleID in localData.crossPromoClicked)
        {
            SetCrossPromoClicked(bundleID);
        }

        return false;
    }

    /// <summary>
    /// Contains is checked before Add, so an ID that is already present is ignored.
    /// </summary>
    public void SetCrossPromoClicked(string bundleID)
    {
        if (!GetCrossPromoClicked(bundleID))
        {
            crossPromoClicked.Add(bundleID);
        }
    }

    public bool GetCrossPromoClicked(string bundleID)
    {
        return crossPromoClicked.Contains(bundleID);
    }
}

[System.Serializable]
public class CloudSaveData : BI.Save.BaseSaveData
{
    public int maxLevelID;
    public bool noAds;
    public string uaSource = string.Empty;
    public int halfNotificationScheduledCount;
    public RateSaveData rateSaveData = new RateSaveData();
    public NotificationsSaveData notificationsSaveData = new NotificationsSaveData();
    public SpecialLevelsSaveData specialLevelsSaveData = new SpecialLevelsSaveData();
    public RewardedLevelsSaveData rewardedLevelsSaveData = new RewardedLevelsSaveData();
    public IAPWindowSaveData iapWindowSaveData = new IAPWindowSaveData();
    public DeviceInfoSaveData deviceInfoSaveData = new DeviceInfoSaveData();

    /// <summary>
    /// data must be a CloudSaveData. The return value reports whether the incoming save raised the
    /// max level.
    /// </summary>
    public override bool Merge(BI.Save.BaseSaveData data)
    {
        CloudSaveData cloudData = data as CloudSaveData;
        Debug.Log("MAX LEVEL MERGE: " + cloudData.maxLevelID + ", " + maxLevelID);
        bool levelChanged = false;
        // Captured before the Max below so the comparison uses the old local value.
        int previousMaxLevelID = maxLevelID;
        // Keeps the higher level. For example, local 12 and incoming 15 give 15 and levelChanged
        // true, while local 15 and incoming 12 keep 15 and false.
        maxLevelID = Mathf.Max(maxLevelID, cloudData.maxLevelID);
        // An incoming 0 never counts as a change, even when the local value is also 0.
        if (cloudData.maxLevelID != 0 && previousMaxLevelID < cloudData.maxLevelID)
        {
            levelChanged = true;
        }
        // Once true on either side, noAds stays true.
        noAds = noAds || cloudData.noAds;
        halfNotificationScheduledCount = Mathf.Max(halfNotificationScheduledCount, cloudData.halfNotificationScheduledCount);
        // An empty incoming source keeps the local one; any non-empty incoming source replaces it.
        uaSource = cloudData.uaSource == string.Empty ? uaSource : cloudData.uaSource;

        iapWindowSaveData.Merge(cloudData.iapWindowSaveData);
        rateSaveData.Merge(cloudData.rateSaveData);
        notificationsSaveData.Merge(cloudData.notificationsSaveData);
        specialLevelsSaveData.Merge(cloudData.specialLevelsSaveData);
        rewardedLevelsSaveData.Merge(cloudData.rewardedLevelsSaveData);
        deviceInfoSaveData.Merge(cloudData.deviceInfoSaveData);
        return levelChanged;
    }
}

[System.Serializable]
public class DeviceInfoSaveData
{
    public List<string> devicesUsed = new List<string>();

    /// <summary>
    /// Takes the union of device IDs: local entries keep their order and unseen incoming IDs are
    /// appended.
    /// </summary>
    public void Merge(DeviceInfoSaveData data)
    {
        foreach (string deviceID in data.devicesUsed)
        {
            SetDeviceUsed(deviceID);
        }
    }

    public void SetDeviceUsed(string deviceID)
    {
        if (!devicesUsed.Contains(deviceID))
        {
            devicesUsed.Add(deviceID);
        }
    }
}
