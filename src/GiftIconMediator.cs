/*
 * Tints the gift icon with the background's bottom colour. It snaps to that colour on register,
 * tweens to it when gameplay starts, and plays the invert tween when a win completes.
 */
using strange.extensions.mediation.impl;
using BI.Strange;

public class GiftIconMediator : BIMediator<GiftIconView>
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
		gameplayWonCompleteSignal.AddListener(InvertColor);
		startGameplaySignal.AddListener(SetColor);
		// Alpha is 1 on special levels and 0 otherwise, the reverse of the level number. Passing
		// true applies the colour at once.
		view.SetColor(colorConfigProvider.GetBackgroundColors().bottomColor, currentGameplayInfo.special ? 1 :0 , true);
	}

	private void InvertColor()
	{
        view.InvertColor(colorConfigProvider.GetBackgroundColors().bottomColor, currentGameplayInfo.special ? 1 : 0);
	}

	private void SetColor()
	{
		view.SetColor(colorConfigProvider.GetBackgroundColors().bottomColor, currentGameplayInfo.special ? 1 : 0, false);
	}

	/// <summary>
	/// Removes both listeners so the signals stop calling back into this mediator after it is
	/// removed.
	/// </summary>
	public override void OnRemove()
	{
		gameplayWonCompleteSignal.RemoveListener(InvertColor);
		startGameplaySignal.RemoveListener(SetColor);
	}
}
