/*
 * Recolors the rewarded-level icon with the bottom background color each time a win completes, so
 * it matches the colors in use at that moment.
 */
using UnityEngine;
using UnityEngine.Events;
using strange.extensions.mediation.impl;

public class RewardedLevelIconMediator : Mediator {

	[Inject] public GameplayWonCompleteSignal gameplayWonCompleteSignal { get; set; }
	[Inject] public ColorConfigProvider colorConfigProvider { get; set; }

	[Inject] public RewardedLevelIconView view { get; set; }

	public override void OnRegister () {
		gameplayWonCompleteSignal.AddListener (SetColor);
	}

	void SetColor (){
		view.SetColor (colorConfigProvider.GetBackgroundColors().bottomColor);
	}

	public override void OnRemove () {
		gameplayWonCompleteSignal.RemoveListener (SetColor);
	}
}
