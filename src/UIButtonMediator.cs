/*
 * Colors a button and controls its lock state from signals. On register the color is set at once:
 * the bottom background color when view.usesBackgroundColor is true, and the foreground-on color
 * otherwise. Each start-gameplay signal repeats that choice with animation. A
 * load-animation-complete signal unlocks the view, and a level-orientation signal locks it.
 */
using UnityEngine;
using BI.Strange;
using VELREVEL.Audio;

public class UIButtonMediator : BIMediator<UIButtonView>
{
	[Inject]
	public ColorConfigProvider colorConfigProvider { get; set; }

	[Inject]
	public StartGameplaySignal startGameplaySignal { get; set; }

	[Inject]
	public MapViewLoadAnimationCompleteSignal mapViewLoadAnimationCompleteSignal { get; set; }

	[Inject]
	public LevelOrientationSignal levelOrientationSignal { get; set; }

	public override void OnRegister()
	{
		startGameplaySignal.AddListener(SetColor);

		view.SetColor(view.usesBackgroundColor ? colorConfigProvider.GetBackgroundColors().bottomColor : colorConfigProvider.GetForegroundOnColor(), true);

		mapViewLoadAnimationCompleteSignal.AddListener(SetInteractable);

		levelOrientationSignal.AddListener(Lock);
	}

	private void Lock()
	{
		view.Lock();
	}

	private void SetInteractable()
	{
		view.Unlock();
	}

	/// <summary>
	/// Also registered as the start-gameplay listener; it reads the provider again each time, so
	/// the new colors are picked up.
	/// </summary>
	public void SetColor()
	{
		view.SetColor(view.usesBackgroundColor ? colorConfigProvider.GetBackgroundColors().bottomColor : colorConfigProvider.GetForegroundOnColor(), false);
	}

	public override void OnRemove()
	{
		mapViewLoadAnimationCompleteSignal.RemoveListener(SetInteractable);

		startGameplaySignal.RemoveListener(SetColor);

		levelOrientationSignal.RemoveListener(Lock);
	}
}
