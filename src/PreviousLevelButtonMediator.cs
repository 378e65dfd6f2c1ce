/*
 * Does the same job as the forward button, but steps backward through levels. Taps lower
 * currentLevelID in growing steps, and a long press returns to level 0. Each click latches a time
 * in LevelOrientationDataContainer, which Update turns into a LevelOrientationSignal after
 * view.sceneChangeDelay. The button is on only while currentLevelID is above 0. It is rechecked on
 * win, gameplay-info and map-animation events, and Lock disables it once the signal goes out.
 */
using UnityEngine;
using UnityEngine.Events;
using strange.extensions.mediation.impl;

public class PreviousLevelButtonMediator : Mediator {

	private LevelOrientationButton view;

	[Inject] public LevelOrientationSignal levelOrientationSignal { get; set; }
	[Inject] public CurrentGameplayInfo currentGameplayInfo { get; set; }
	[Inject] public GameplayWonCompleteSignal gameplayWonCompleteSignal { get; set; }
	[Inject] public MapViewLoadAnimationCompleteSignal mapViewLoadAnimationCompleteSignal { get; set; }
	[Inject] public TouchPositionContainer touchPositionContainer { get; set; }
	[Inject] public LevelOrientationBeginSignal levelOrientationBeginSignal { get; set; }
	[Inject] public LevelOrientationDataContainer levelOrientationDataContainer { get; set; }

	public override void OnRegister () {
		view = GetComponent<LevelOrientationButton>();

		gameplayWonCompleteSignal.AddListener (SetInteractable);
		currentGameplayInfo.Changed += SetInteractable;

		SetInteractable();

		view.OnLongClick += OnLongClick;
		view.OnShortClick += OnShortClick;

		mapViewLoadAnimationCompleteSignal.AddListener(SetInteractable);
		levelOrientationSignal.AddListener (Lock);
	}

	public void Lock () {
		view.button.interactable = false;
	}

	public override void OnRemove () {
		gameplayWonCompleteSignal.RemoveListener (SetInteractable);

		view.OnLongClick -= OnLongClick;
		view.OnShortClick -= OnShortClick;

		currentGameplayInfo.Changed -= SetInteractable;

		mapViewLoadAnimationCompleteSignal.RemoveListener(SetInteractable);
		levelOrientationSignal.RemoveListener(Lock);
	}

	void SetInteractable () {
		// Level 0 or below turns stepping back off, and level 1 turns it on.
		if (currentGameplayInfo.currentLevelID <= 0) {
			this.view.button.interactable = false;
		} else {
			this.view.button.interactable = true;
		}
	}

	/// <summary>
	/// The click latched by OnClick is acted on once the delay passes with no newer tap. Clearing
	/// clicked stops a second dispatch.
	/// </summary>
	void Update () {
		if (levelOrientationDataContainer.clicked && 
			Time.realtimeSinceStartup - levelOrientationDataContainer.latchedTime >= view.sceneChangeDelay) {

			levelOrientationDataContainer.changedCount = 0;
			levelOrientationDataContainer.clicked = false;

			touchPositionContainer.lastTouchPosition = Camera.main.ScreenToWorldPoint(this.view.transform.position);

			levelOrientationSignal.Dispatch();
		}
	}

	void OnShortClick () {
		// rightSide true means the last burst went forward, so the count restarts and steps begin
		// again at 1.
		if (levelOrientationDataContainer.rightSide) {
			levelOrientationDataContainer.changedCount = 0;
			levelOrientationDataContainer.rightSide = false;
		}
        // The count rises by the step size. Eleven taps of 1 take it from 0 to 11. Ten taps of 2
        // then reach 31, after which steps are 5 until the count passes 80.
        if (levelOrientationDataContainer.changedCount <= 10) {
            currentGameplayInfo.currentLevelID -= 1;
            levelOrientationDataContainer.changedCount += 1;
        }
        else if (levelOrientationDataContainer.changedCount <= 30) {
            currentGameplayInfo.currentLevelID -= 2;
            levelOrientationDataContainer.changedCount += 2;
        }
        else if (levelOrientationDataContainer.changedCount <= 80) {
            currentGameplayInfo.currentLevelID -= 5;
            levelOrientationDataContainer.changedCount += 5;
        }
        else {
            currentGameplayInfo.currentLevelID -= 10;
            levelOrientationDataContainer.changedCount += 10;
        }
			OnClick();
	}

	void OnLongClick () {
		currentGameplayInfo.currentLevelID = 0;

		OnClick ();
	}

	void OnClick () {
		levelOrientationDataContainer.clicked = true;
		levelOrientationDataContainer.latchedTime = Time.realtimeSinceStartup;

		SetInteractable ();
		levelOrientationBeginSignal.Dispatch ();

        // Any manual step resets bPlayingMaxLevel, after the begin signal has been dispatched.
        currentGameplayInfo.bPlayingMaxLevel = false;
	}
}
