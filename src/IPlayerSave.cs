/*
 * Declares the contract for a player save store that is handed two save services through
 * Initialize. It exposes level progress, ad and sound settings, and timing counters as properties,
 * and tracks flags per id or per string key through Get/Set pairs with separate count getters.
 */
using UnityEngine;
using BI.Save;
using UnityEngine.Events;

public interface IPlayerSave
{
    void Initialize(ISaveService cloudSaveService, ISaveService localSaveService);

    int maxLevelID { get; set; }
    bool noAds { get; set; }
    bool soundsEnabled { get; set; }
    bool sfxEnabled { get; set; }
    bool musicEnabled { get; set; }

    bool autoAuthenticateSocial { get; set; }

    void SetCrossPromoClicked(string bundleID);
    bool GetCrossPromoClicked(string bundleID);

    int GetNotificationClickedCount();
    bool GetNotificationClicked(int id);
    void SetNotificationClicked(int id);

    int GetSpecialLevelPlayedCount();
    bool GetSpecialLevelPlayed(int id);
    void SetSpecialLevelPlayed(int id);

    int GetDevicesUsedCount();
    void SetDeviceUsed(string deviceID);

    int lastRewardedLevelPlayed { get; set; }
    int rewardedLevelPlayedTodayCount { get; set; }

    int halfNotificationScheduledCount { get; set; }

    string uaSource  { get; set; }

    bool iapWindowEnabled { get; set; }
    int lastIAPWindowShown { get; set; }

    bool rateMessageEnabled { get; set; }
    int lastRateMessageShown { get; set; }

    /// <summary>
    /// A settable delegate property rather than an event, so any holder can replace or clear
    /// handlers, not only add them.
    /// </summary>
    UnityAction OnChange { get; set; }
}
