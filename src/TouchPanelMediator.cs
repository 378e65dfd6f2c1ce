/*
 * Runs a tap panel over the map that advances one level per touch. While the menu covers it, a
 * touch closes the menu instead. The panel is enabled after the map's invert animation and by menu
 * changes. It is disabled by each touch and at gameplay start.
 */
using BI.Strange;
using UnityEngine.Events;
using UnityEngine;

public class TouchPanelMediator : BIMediator<TouchPanelView> {

	[Inject] public MapViewInvertAnimationCompleteSignal animationInvertCompletedSignal { get; set; }
	[Inject] public TouchPositionContainer touchPositionContainer { get; set; }
	[Inject] public LevelOrientationSignal levelOrientationSignal { get; set; }
	[Inject] public CurrentGameplayInfo currentGameplayInfo { get; set; }
	[Inject] public ShowHideMenuSignal menuSignal { get; set; }
	[Inject] public ColorConfigProvider colorConfigProvider { get; set; }
	[Inject] public ShowHideLogoSignal showHideLogoSignal { get; set; }
	[Inject] public StartGameplaySignal startGameplaySignal { get; set; }

	public override void OnRegister () {
		startGameplaySignal.AddListener (OnStartGameplay);
		animationInvertCompletedSignal.AddListener (OnAnimationInverComplete);
		menuSignal.AddListener (OnMenuButtonClicked);

		showHideLogoSignal.AddListener (SimulateScreenshot);

		view.SetColor (colorConfigProvider.GetBackgroundColors ().bottomColor);

		view.Touched += OnTouched;
	}

	void SimulateScreenshot (bool show) {
		if (!show) {
			view.SimulateScreenshot ();
		}
	}

	void OnMenuButtonClicked (bool on) {
		// While the menu is open the panel stays enabled, so a tap outside the menu closes it. Once
		// the level is won it stays enabled after closing, so a tap still advances.
		view.covered = on;
		view.enabled = on || currentGameplayInfo.won;
	}

	void OnTouched (Vector2 position) {
		// Disabling first makes each touch act only once, until another signal enables the panel
		// again.
		view.enabled = false;
		if (!view.covered) {
			touchPositionContainer.lastTouchPosition = position;
            currentGameplayInfo.currentLevelID += 1;

			levelOrientationSignal.Dispatch ();
		} else {
			view.covered = false;

			// This mediator also listens to menuSignal, so the dispatch runs
			// OnMenuButtonClicked(false). That enables the panel again only if the level is won.
			menuSignal.Dispatch (false);
		}
	}

	void OnStartGameplay () {
		view.SetColor(colorConfigProvider.GetBackgroundColors().bottomColor);
		// A panel under the open menu stays enabled, so its tap can still close the menu.
		if (!view.covered) {
			view.enabled = false;
		}
	}

	void OnAnimationInverComplete () {
		view.enabled = true;
	}

	public override void OnRemove () {
		startGameplaySignal.RemoveListener (OnStartGameplay);
		animationInvertCompletedSignal.RemoveListener (OnAnimationInverComplete);
		menuSignal.RemoveListener (OnMenuButtonClicked);
		view.Touched -= OnTouched;

		showHideLogoSignal.RemoveListener (SimulateScreenshot);
	}
}
