/*
 * These are serializable save sections, each with a Merge that folds another copy into this one.
 * Enabled flags combine with AND, so a section disabled in either copy stays disabled. Counters
 * keep the larger value, and ID lists become a union without duplicates. Passing null to any Merge
 * throws a NullReferenceException.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class IAPWindowSaveData
{
    public int lastIAPWindowShown = 0;
    public bool enabled = true;

    public void Merge(IAPWindowSaveData data)
    {
        enabled = enabled && data.enabled;
        // For example, merging 4 with 7 keeps 7, and merging enabled true with false gives false.
        lastIAPWindowShown = Mathf.Max(lastIAPWindowShown, data.lastIAPWindowShown);
    }

    public IAPWindowSaveData()
    {

    }
}

[Serializable]
public class RewardedLevelsSaveData
{
    public int lastRewardedLevelPlayed = 0;
    public int rewardedLevelPlayedTodayCount = 0;

    /// <summary>
    /// The later day is kept with its own count; on the same day the larger count is kept.
    /// </summary>
    public void Merge(RewardedLevelsSaveData data)
    {
        if (data.lastRewardedLevelPlayed > lastRewardedLevelPlayed)
        {
            // This count is chosen before the day below is overwritten, and that order matters.
            // For example, this (3, 5) merged with (4, 1) gives (4, 1), with (3, 7) gives (3, 7),
            // and with (2, 9) stays (3, 5).
            rewardedLevelPlayedTodayCount = data.rewardedLevelPlayedTodayCount;
        }
        else if (data.lastRewardedLevelPlayed == lastRewardedLevelPlayed)
        {
            rewardedLevelPlayedTodayCount = Mathf.Max(rewardedLevelPlayedTodayCount, data.rewardedLevelPlayedTodayCount);
        }
        lastRewardedLevelPlayed = Mathf.Max(lastRewardedLevelPlayed, data.lastRewardedLevelPlayed);
    }

    public RewardedLevelsSaveData()
    {

    }
}

[Serializable]
public class RateSaveData
{
    public int lastRateMessageShown = 0;
    public bool enabled = true;

    public void Merge(RateSaveData data)
    {
        enabled = enabled && data.enabled;
        lastRateMessageShown = Mathf.Max(lastRateMessageShown, data.lastRateMessageShown);
    }

    public RateSaveData()
    {

    }
}

[Serializable]
public class NotificationsSaveData
{
    public List<int> notificationsClicked = new List<int>();

    public void Merge(NotificationsSaveData data)
    {
        // Adding through SetNotificationClicked skips IDs that are already present, including
        // repeats within the incoming list. Each Contains check scans the list, so the merge is
        // quadratic in list length.
        foreach (var i in data.notificationsClicked)
        {
            SetNotificationClicked(i);
        }
    }

    /// <summary>
    /// An ID that is already recorded is left alone, so the list never holds duplicates.
    /// </summary>
    public void SetNotificationClicked(int notificationID)
    {
        if (!GetNotificationClicked(notificationID))
        {
            notificationsClicked.Add(notificationID);
        }
    }

    public bool GetNotificationClicked(int notificationID)
    {
        return notificationsClicked.Contains(notificationID);
    }

    public NotificationsSaveData()
    {

    }
}

[Serializable]
public class SpecialLevelsSaveData
{
    public List<int> specialLevelsPlayed = new List<int>();

    public void Merge(SpecialLevelsSaveData data)
    {
        // This works the same way as the notification merge: a union through SetSpecialLevelPlayed
        // that drops duplicates.
        foreach (var i in data.specialLevelsPlayed)
        {
            SetSpecialLevelPlayed(i);
        }
    }

    public void SetSpecialLevelPlayed(int levelID)
    {
        if (!GetSpecialLevelPlayed(levelID))
        {
            specialLevelsPlayed.Add(levelID);
        }
    }

    public bool GetSpecialLevelPlayed(int levelID)
    {
        return specialLevelsPlayed.Contains(levelID);
    }

    public SpecialLevelsSaveData()
    {

    }
}
