/*
 * Keeps the level-number view in step with the current gameplay info. It refreshes the text
 * whenever the info changes and recolours the view on gameplay start and on a completed win.
 */
using strange.extensions.mediation.impl;
using BI.Strange;

public class LevelNumberMediator : BIMediator<LevelNumberView> 
{
	[Inject]
	public CurrentGameplayInfo currentGameplayInfo{ get; set;}

	[Inject]
	public ColorConfigProvider colorConfigProvider{ get; set;}

	[Inject]
	public GameplayWonCompleteSignal gameplayWonCompleteSignal{ get; set;}

	[Inject]
	public StartGameplaySignal startGameplaySignal{ get; set;}

	public override void OnRegister()
	{
		currentGameplayInfo.Changed += OnChange;
		gameplayWonCompleteSignal.AddListener(InvertColor);
		startGameplaySignal.AddListener(SetColor);
		// Alpha is 0 on special levels and 1 otherwise, so the number and the gift icon are never
		// visible together.
		view.SetColor(colorConfigProvider.GetBackgroundColors().bottomColor, currentGameplayInfo.special ? 0 : 1, true);
		// Called once so the text is right before the first Changed event arrives.
		OnChange();
	}
		
	private void InvertColor()
	{
        // The invert uses the foreground-on colour instead of the bottom background colour.
        view.InvertColor(colorConfigProvider.GetForegroundOnColor(), currentGameplayInfo.special ? 0 : 1);
	}

	private void SetColor()
	{
		view.SetColor(colorConfigProvider.GetBackgroundColors().bottomColor, currentGameplayInfo.special ? 0 : 1, false);
	}

	private void OnChange()
	{
		view.SetText(currentGameplayInfo.currentLevelID);
	}

	public override void OnRemove()
	{
		// Unsubscribes from the plain C# event as well as both signals.
		currentGameplayInfo.Changed -= OnChange;
		gameplayWonCompleteSignal.RemoveListener(InvertColor);
		startGameplaySignal.RemoveListener(SetColor);
	}
}
