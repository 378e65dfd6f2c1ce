/*
 * Drives the forward level-stepping button on the map. Taps raise currentLevelID in growing steps,
 * and a long press jumps to the saved maximum. Both kinds of click only latch a time in
 * LevelOrientationDataContainer. Update polls that latch and, once view.sceneChangeDelay passes
 * with no newer tap, resets the burst, records the button's world position as the touch point and
 * dispatches LevelOrientationSignal, which Lock answers by disabling the button. SetInteractable
 * is rerun on win, save, gameplay-info and map-animation events, so the button stays off at the
 * maximum.
 */
using strange.extensions.mediation.impl;
using UnityEngine;
using UnityEngine.Events;

public class NextLevelButtonMediator : Mediator {

	private LevelOrientationButton view;

	[Inject] public LevelOrientationSignal levelOrientationSignal { get; set; }
	[Inject] public CurrentGameplayInfo currentGameplayInfo { get; set; }
	[Inject] public IPlayerSave playerSave { get; set; }
	[Inject] public GameplayWonCompleteSignal gameplayWonCompleteSignal { get; set; }
	[Inject] public OnPlayerSaveChangeSignal onPlayerSaveChangedSignal { get; set; }
	[Inject] public TouchPositionContainer touchPositionContainer { get; set; }
	[Inject] public MapViewLoadAnimationCompleteSignal mapViewLoadAnimationCompleteSignal { get; set; }
	[Inject] public LevelOrientationBeginSignal levelOrientationBeginSignal { get; set; }
	[Inject] public LevelOrientationDataContainer levelOrientationDataContainer { get; set; }

	public override void OnRegister () {
		// The view must be fetched before the first SetInteractable call, which reads view.button.
		view = GetComponent<LevelOrientationButton>();

		gameplayWonCompleteSignal.AddListener (SetInteractable);
		currentGameplayInfo.Changed += SetInteractable;

		SetInteractable();

		view.OnLongClick += OnLongClick;
		view.OnShortClick += OnShortClick;

		onPlayerSaveChangedSignal.AddListener(SetInteractable);
		mapViewLoadAnimationCompleteSignal.AddListener(SetInteractable);
		levelOrientationSignal.AddListener (Lock);
	}

	public override void OnRemove () {
		gameplayWonCompleteSignal.RemoveListener (SetInteractable);

		view.OnLongClick -= OnLongClick;
		view.OnShortClick -= OnShortClick;

		currentGameplayInfo.Changed -= SetInteractable;

		onPlayerSaveChangedSignal.RemoveListener(SetInteractable);
		mapViewLoadAnimationCompleteSignal.RemoveListener(SetInteractable);
		levelOrientationSignal.RemoveListener(Lock);
	}

	public void Lock () {
		view.button.interactable = false;
	}

	/// <summary>
	/// Each tap resets latchedTime, so a burst of taps keeps putting off the dispatch. With
	/// latchedTime 10.0 and sceneChangeDelay 0.5, the signal fires on the first frame at or after
	/// 10.5 real seconds. Clearing clicked makes it fire once per burst.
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
		// A tap that follows a backward burst restarts the count, so steps begin again at 1.
		if (!levelOrientationDataContainer.rightSide) {
			levelOrientationDataContainer.changedCount = 0;
			levelOrientationDataContainer.rightSide = true;
		}
		// The step grows with taps in one burst: up to a count of 10 it adds 1, up to 30 it adds
		// 2, up to 80 it adds 5, and beyond that 10. From count 10 a tap makes it 11, so the next
		// tap adds 2. The larger steps stop at the saved maximum.
		if (levelOrientationDataContainer.changedCount <= 10) {
			currentGameplayInfo.currentLevelID += 1;
			levelOrientationDataContainer.changedCount += 1;
		} else if (levelOrientationDataContainer.changedCount <= 30) {
			currentGameplayInfo.currentLevelID = Mathf.Min(currentGameplayInfo.currentLevelID + 2, playerSave.maxLevelID);
			levelOrientationDataContainer.changedCount += 2;
		} else if (levelOrientationDataContainer.changedCount <= 80) {
			currentGameplayInfo.currentLevelID = Mathf.Min(currentGameplayInfo.currentLevelID + 5, playerSave.maxLevelID);
			levelOrientationDataContainer.changedCount += 5;
		} else {
			currentGameplayInfo.currentLevelID = Mathf.Min(currentGameplayInfo.currentLevelID + 10, playerSave.maxLevelID);
			levelOrientationDataContainer.changedCount += 10;
		}
		OnClick ();
	}

	void OnLongClick () {
		// Jumps straight to the saved maximum, which SetInteractable then sees and turns the
		// button off.
		currentGameplayInfo.currentLevelID = playerSave.maxLevelID;

		OnClick ();
	}

	void OnClick () {
		levelOrientationDataContainer.clicked = true;
		levelOrientationDataContainer.latchedTime = Time.realtimeSinceStartup;

		SetInteractable ();
		levelOrientationBeginSignal.Dispatch ();
	}

	void SetInteractable () {
		// With maxLevelID 12, a currentLevelID of 12 or more leaves the button off, and 11 turns
		// it on.
		if (playerSave.maxLevelID <= currentGameplayInfo.currentLevelID) {
			this.view.button.interactable = false;
		} else {
			this.view.button.interactable = true;
		}
	}
}
