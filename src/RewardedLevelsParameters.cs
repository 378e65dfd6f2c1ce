/*
 * Inspector-editable settings for rewarded levels. RewardedLevelsService overwrites them from
 * remote config, and each enabled flag gates its paired limit.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "RewardedLevelsParameters", menuName = "Sample Studio/RewardedLevelsParameters")]
public class RewardedLevelsParameters : ScriptableObject
{
	public bool rewardedLevelsEnabled;
	public bool dailyLimitEnabled;
	public int dailyLimit;
	public bool cooldownInSecondsEnabled;
	public int cooldownInSeconds;
	public bool cooldownInLevelsEnabled;
	public int cooldownInLevels;
	public int rewardedLevelsFreeLevelNumber;
	public float callToActionDuration;
}
