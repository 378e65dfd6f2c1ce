/*
 * Shows a rewarded-level banner after a win when RewardedLevelsService allows it, and runs its
 * countdown. The banner is hidden when the countdown ends, when gameplay starts, or after a click
 * that starts the rewarded level. ShowHideLogoSignal toggles its visibility separately through the
 * canvas alpha.
 */
using UnityEngine;
using UnityEngine.Events;
using strange.extensions.mediation.impl;

public class RewardedLevelButtonMediator : ButtonMediator<RewardedLevelButtonView> {

	private bool soundsEnabled;

	[Inject] public GameplayWonCompleteSignal gameplayWonCompleteSignal { get; set; }
	[Inject] public ColorConfigProvider colorConfigProvider { get; set; }
	[Inject] public RewardedLevelsService rewardedLevelsService { get; set; }
	[Inject] public StartGameplaySignal startGameplaySignal { get; set; }
	[Inject] public ShowHideLogoSignal showHideLogoSignal { get; set; }

	public override void OnRegister () {
		gameplayWonCompleteSignal.AddListener (OnGameplayWonComplete);
		startGameplaySignal.AddListener (Hide);

		view.CountDownEnded += Hide;

		showHideLogoSignal.AddListener (ShowHide);
	}

	void OnGameplayWonComplete () {
		view.SetColor(colorConfigProvider.GetForegroundOnColor(), colorConfigProvider.GetForegroundColor());

		if (rewardedLevelsService.canShowRewardedLevel) {
			view.Show();
			view.StartCountDown(rewardedLevelsService.callToActionDuration);
			// Tells the service the banner went up, once for each banner shown.
			rewardedLevelsService.HandleRewardedLevelBannerShown();
		}
	}

	/// <summary>
	/// true hides the banner at once through its alpha, and false fades it back in. Neither one
	/// moves the banner.
	/// </summary>
	void ShowHide (bool hideRewardedButton) {
		if (hideRewardedButton) {
			view.HideInstantly ();
		} else {
			view.FadeIn ();
		}
	}

	void Hide () {
		view.Hide ();
	}

	protected override void OnClick () {
		rewardedLevelsService.PlayRewardedLevel();
		view.Hide ();
	}

	public override void OnRemove () {
		gameplayWonCompleteSignal.RemoveListener (OnGameplayWonComplete);
		startGameplaySignal.RemoveListener (Hide);
		showHideLogoSignal.RemoveListener (ShowHide);

		// The signal listeners are removed in every case; only the view's event needs a live view.
		if (view != null) {
			view.CountDownEnded -= Hide;
		}
	}
}
