/*
 * Offers levels from a pool of unplayed rewarded levels, each started after a rewarded video
 * finishes. Initialize must run first: it subscribes to config, ad and win events, builds the pool
 * and starts the cooldowns. canShowRewardedLevel combines several checks: the enabled flag, the
 * remaining pool, the daily limit, both cooldowns, the free-level threshold and ad readiness. A
 * shown banner and a played level both count toward today's total, and each restarts the cooldowns
 * while more levels remain.
 */
using BI.Ads;
using BI.Analytics;
using VELREVEL.Backend;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

public class RewardedLevelsService : MonoBehaviour
{
	[SerializeField]
	private RewardedLevelsParameters parameters;

	/// <summary>
	/// Set by RestartCooldowns and cleared when the WaitForSeconds coroutine ends; while true,
	/// canShowRewardedLevel is false.
	/// </summary>
	private bool cooldownInSecondsActive;
	private Coroutine cooldownInSecondsCoroutine;
	/// <summary>
	/// Wins still needed before another rewarded level can show; each win lowers it, never below 0.
	/// </summary>
	private int cooldownInLevels;
	/// <summary>
	/// Kept in container order; the front entry is removed when played.
	/// </summary>
	private List<LevelObject> availableLevels;

	[Inject]
	public LevelContainer levelContainer { get; set; }

	[Inject]
	public IPlayerSave playerSave { get; set; }

	[Inject]
	public GameplayModelWonSignal gameplayModelWonSignal { get; set; }

	[Inject]
	public IAnalyticsService mainAnalyticsService { get; set; }

	[Inject]
	public LevelOrientationSignal levelOrientationSignal { get; set; }
	
	[Inject]
	public StartGameplaySignal startGameplaySignal { get; set; }

	[Inject]
	public CurrentGameplayInfo currentGameplayInfo { get; set; }

	[Inject]
	public IAdService mainAdService { get; set; }


	public void Initialize()
	{
		RemoteConfig.OnChange += RefreshParameters;
		RefreshParameters();

		InitializeFramework();
	}

	private void RefreshParameters()
	{
		parameters.rewardedLevelsEnabled = RemoteConfig.GetBool("rewardedLevelsEnabled", parameters.rewardedLevelsEnabled);

		parameters.dailyLimitEnabled = RemoteConfig.GetBool("rewardedLevelsDailyLimitEnabled", parameters.dailyLimitEnabled);
		parameters.dailyLimit = RemoteConfig.GetInt("rewardedLevelsDailyLimit", parameters.dailyLimit);

		parameters.cooldownInSecondsEnabled = RemoteConfig.GetBool("rewardedLevelsCooldownInSecondsEnabled", parameters.cooldownInSecondsEnabled);
		parameters.cooldownInSeconds = RemoteConfig.GetInt("rewardedLevelsCooldownInSeconds", parameters.cooldownInSeconds);

		parameters.cooldownInLevelsEnabled = RemoteConfig.GetBool("rewardedLevelsCooldownInLevelsEnabled", parameters.cooldownInLevelsEnabled);
		parameters.cooldownInLevels = RemoteConfig.GetInt("rewardedLevelsCooldownInLevels", parameters.cooldownInLevels);

		parameters.rewardedLevelsFreeLevelNumber = RemoteConfig.GetInt("rewardedLevelsFreeLevelNumber", parameters.rewardedLevelsFreeLevelNumber);
		parameters.callToActionDuration = RemoteConfig.GetFloat("rewardedLevelsCallToActionDuration", parameters.callToActionDuration);
	}

	private void PrepareLevelContainer()
	{
		// Skips levels the save marks as played, so a new session continues with the next unplayed
		// level.
		availableLevels = new List<LevelObject>();
		var rewardedLevels = levelContainer.rewardedLevels;
		if (rewardedLevels != null)
		{
			foreach (KeyValuePair<int, LevelObject> rewardedLevel in rewardedLevels)
			{
				if (!playerSave.GetSpecialLevelPlayed(rewardedLevel.Value.id))
				{
					availableLevels.Add(rewardedLevel.Value);
				}
			}
		}
	}

	private void InitializeFramework()
	{
		gameplayModelWonSignal.AddListener(OnGameplayModelWon);
		PrepareLevelContainer();
		mainAdService.OnRewardedFinish += OnRewardedVideoFinished;
		RestartCooldowns();
	}

	private void OnGameplayModelWon()
	{
		if (cooldownInLevels > 0)
		{
			cooldownInLevels--;
		}
	}

	private void RestartCooldowns()
	{
		if (parameters.cooldownInSecondsEnabled)
		{
			// Stops the previous timer so it cannot clear the flag early during the new cooldown.
			if (cooldownInSecondsActive && cooldownInSecondsCoroutine != null)
			{
				StopCoroutine(cooldownInSecondsCoroutine);
			}
			cooldownInSecondsActive = true;
			cooldownInSecondsCoroutine = StartCoroutine(StartCooldownInSeconds());
		}
		
		if (parameters.cooldownInLevelsEnabled)
		{
			cooldownInLevels = parameters.cooldownInLevels;
		}
		else
		{
			// Zero means the level cooldown check in canShowRewardedLevel always passes.
			cooldownInLevels = 0;
		}
	}

	private IEnumerator StartCooldownInSeconds()
	{
		yield return new WaitForSeconds(parameters.cooldownInSeconds);
		cooldownInSecondsActive = false;
	}

	private bool canShowRewardedLevelInternal
	{
		get
		{
			bool withinDailyLimit = false;

			// The day key is Year*1000 + DayOfYear; day 45 of year Y gives Y*1000+45. A stored key
			// from another day, or a disabled limit, counts as within the limit; otherwise today's
			// count must stay below dailyLimit.
			if (playerSave.lastRewardedLevelPlayed != (System.DateTime.Now.Year * 1000 + System.DateTime.Now.DayOfYear) || !parameters.dailyLimitEnabled)
			{
				withinDailyLimit = true;
			}
			else if(parameters.dailyLimitEnabled && (playerSave.rewardedLevelPlayedTodayCount < parameters.dailyLimit))
			{
				withinDailyLimit = true;
			}

			// Needs availableLevels, which Initialize builds.
			return parameters.rewardedLevelsEnabled && availableLevels.Count > 0 && withinDailyLimit;
		}
	}

	public void HandleRewardedLevelBannerShown()
	{
		mainAnalyticsService.ReportEvent(AnalyticsConstants.Event.REWARDED_LEVEL_BANNER_SHOWN);
		// Showing the banner counts toward today's total, just as playing a level does.
		MarkLastRewardedLevelPlayed();
		if (canShowRewardedLevelInternal)
		{
			RestartCooldowns();
		}
	}

	public void PlayRewardedLevel()
	{
		// The shown event is reported only when ShowRewardedVideo returns true.
		bool success = mainAdService.ShowRewardedVideo();
		if (success == true)
		{
			mainAnalyticsService.ReportEvent(AnalyticsConstants.Event.REWARDED_VIDEO_SHOWN);
		}
	}

	private void OnRewardedVideoFinished()
	{
		mainAnalyticsService.ReportEvent(AnalyticsConstants.Event.REWARDED_VIDEO_COMPLETED);
		// Starts the level one frame later instead of inside the ad callback.
		StartCoroutine(WaitAndPlayeRewardedLevelInternal());
	}

	private IEnumerator WaitAndPlayeRewardedLevelInternal()
	{
		yield return 0;
		PlayRewardedLevelInternal();
	}

	private void MarkLastRewardedLevelPlayed()
	{
		// The first use on a new day stores the new key and resets the count to 1.
		if (playerSave.lastRewardedLevelPlayed != (System.DateTime.Now.Year * 1000 + System.DateTime.Now.DayOfYear))
		{
			playerSave.lastRewardedLevelPlayed = System.DateTime.Now.Year * 1000 + System.DateTime.Now.DayOfYear;
			playerSave.rewardedLevelPlayedTodayCount = 1;
		}
		else
		{
			playerSave.rewardedLevelPlayedTodayCount++;
		}
	}

	private void PlayRewardedLevelInternal()
	{
		// Takes the front of the pool; canShowRewardedLevel keeps the pool non-empty before a
		// video is offered.
		var level = availableLevels[0];
		availableLevels.RemoveAt(0);

		// Persisted, so PrepareLevelContainer leaves this level out next session.
		playerSave.SetSpecialLevelPlayed(level.id);

		currentGameplayInfo.ActivateSpecial(level.id);
		levelOrientationSignal.Dispatch();

		mainAnalyticsService.ReportEvent(AnalyticsConstants.Event.REWARDED_LEVEL_PLAYED, AnalyticsConstants.Parameter.REWARDED_LEVEL_ID, level.id.ToString());

		MarkLastRewardedLevelPlayed();

		// Cooldowns restart only while another rewarded level could still be offered.
		if (canShowRewardedLevelInternal)
		{
			RestartCooldowns();
		}
	}

	public bool canShowRewardedLevel
	{
		get
		{
			if (!parameters.rewardedLevelsEnabled) return false;
			// For example, with rewardedLevelsFreeLevelNumber 10 and maxLevelID 9 this is false.
			return canShowRewardedLevelInternal && !cooldownInSecondsActive && cooldownInLevels <= 0 && playerSave.maxLevelID >= parameters.rewardedLevelsFreeLevelNumber && mainAdService.isRewardedVideoReady;
		}
	}

	public float callToActionDuration
	{
		get
		{
			return parameters.callToActionDuration;
		}
	}

	private void OnDestroy()
	{
		gameplayModelWonSignal.RemoveListener(OnGameplayModelWon);

		// The unsubscribe is guarded by a null check, unlike the signal removal above.
		if (mainAdService != null)
		{
			mainAdService.OnRewardedFinish -= OnRewardedVideoFinished;
		}

		RemoteConfig.OnChange -= RefreshParameters;
	}
}
