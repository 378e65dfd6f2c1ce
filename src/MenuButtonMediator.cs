/*
 * Drives the menu button. A click toggles the menu state and dispatches it, while other signals
 * control the button's colour, visibility and interactability. The button becomes clickable after
 * the map view's load animation completes. It locks again whenever a level orientation begins or
 * is signalled, and stays locked until the next load-complete signal.
 */
using strange.extensions.mediation.impl;

public class MenuButtonMediator : ButtonMediator<MenuButtonView> 
{
	[Inject]
	public ShowHideMenuSignal menuSignal{ get; set;}

	[Inject]
	public GameplayWonCompleteSignal gameplayWonCompleteSignal{ get; set;}

	[Inject]
	public StartGameplaySignal startGameplaySignal{ get; set;}

	[Inject]
	public ColorConfigProvider colorConfigProvider{ get; set;}

	[Inject]
	public LevelOrientationSignal levelOrientationSignal{ get; set;}

	[Inject]
	public MapViewLoadAnimationCompleteSignal mapViewLoadAnimationCompleteSignal{ get; set;}
	[Inject]
	public LevelOrientationBeginSignal levelOrientationBeginSignal{ get; set;}

	public override void OnRegister()
	{
		base.OnRegister();
		gameplayWonCompleteSignal.AddListener(OnGameplayWon);
		startGameplaySignal.AddListener(OnStartGameplay);
		menuSignal.AddListener(OnMenuChanged);
		// The initial colour is applied instantly, while OnStartGameplay later applies the same
		// colour by animation.
		view.SetColorAndShow(colorConfigProvider.GetForegroundOnColor(), true);
		mapViewLoadAnimationCompleteSignal.AddListener(SetInteractable);
		levelOrientationSignal.AddListener(Lock);
		levelOrientationBeginSignal.AddListener(Lock);
	}

	private void Lock()
	{
		view.button.interactable = false;
	}

	private void SetInteractable()
	{
		view.button.interactable = true;
	}

	private void OnMenuChanged(bool on)
	{
		// Keeps the view's state in step when any sender dispatches the menu signal, including
		// this mediator's own OnClick.
		view.on = on;
	}

	private void OnStartGameplay()
	{
		view.SetColorAndShow(colorConfigProvider.GetForegroundOnColor(), false);
	}

	private void OnGameplayWon()
	{
		view.InvertColorAndHide(colorConfigProvider.GetForegroundOnColor());
	}

	protected override void OnClick()
	{
		// The view's state is flipped first, so the dispatch carries the new value. For example, a
		// closed menu sends true.
		view.on = !view.on;
		menuSignal.Dispatch(view.on);
	}

	public override void OnRemove()
	{
		// The base removal runs first, then every listener added in OnRegister is removed.
		base.OnRemove();
		gameplayWonCompleteSignal.RemoveListener(OnGameplayWon);
		startGameplaySignal.RemoveListener(OnStartGameplay);
		menuSignal.RemoveListener(OnMenuChanged);
		mapViewLoadAnimationCompleteSignal.RemoveListener(SetInteractable);
		levelOrientationSignal.RemoveListener(Lock);
		levelOrientationBeginSignal.RemoveListener(Lock);
	}
}
