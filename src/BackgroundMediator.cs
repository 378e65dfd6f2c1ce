/*
 * Sets the background gradient from the color provider. It is applied instantly on register, then
 * tweened to the provider's current colors each time gameplay starts.
 */
using BI.Strange;
using UnityEngine;

public class BackgroundMediator : BIMediator<BackgroundView>
{
	[Inject]
	public ColorConfigProvider colorConfigProvider { get; set; }

	[Inject]
	public GameplayWrapper gameplayWrapper { get; set; }

	[Inject]
	public TileViewFactory tileViewFactory { get; set; }

	[Inject]
	public CurrentGameplayInfo currentGameplayInfo { get; set; }

	[Inject]
	public StartGameplaySignal startGameplaySignal { get; set; }

	public override void OnRegister()
	{
		startGameplaySignal.AddListener(OnStartGameplay);

		// Instant here, so the first display shows the colors without a transition.
		view.SetColor(colorConfigProvider.GetBackgroundColors(), true);
	}

	private void OnStartGameplay()
	{
		view.SetColor(colorConfigProvider.GetBackgroundColors(), false);
	}

	public override void OnRemove()
	{
		startGameplaySignal.RemoveListener(OnStartGameplay);
	}
}
