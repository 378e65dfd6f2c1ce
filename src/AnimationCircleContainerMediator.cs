/*
 * Connects game signals to the circle container view. A start-gameplay signal plays one masked
 * circle at the last touch position in the foreground color and plays the init sound. A
 * won-complete signal plays a circle at every source tile and plays the win sound. Each
 * map-view-created signal passes the new MapView to the view, which the multi-circle path reads
 * its tiles from. The view's two completion callbacks are turned back into the load-complete and
 * invert-complete signals, and OnRemove undoes exactly the subscriptions that OnRegister makes.
 */
using strange.extensions.mediation.impl;
using UnityEngine;
using BI.Strange;
using VELREVEL.Audio;
using UnityEngine.Events;

public class AnimationCircleContainerMediator : BIMediator<AnimationCircleContainerView>
{
	[Inject]
	public StartGameplaySignal startGameplaySignal { get; set; }

	[Inject]
	public MapViewLoadAnimationCompleteSignal animationCompletedSignal { get; set; }

	[Inject]
	public MapViewInvertAnimationCompleteSignal invertAnimationCompletedSignal { get; set; }

	[Inject]
	public GameplayWonCompleteSignal gameplayWonCompleteSignal { get; set; }

	[Inject]
	public TouchPositionContainer touchPositionContainer { get; set; }

	[Inject]
	public ColorConfigProvider colorConfigProvider { get; set; }

	[Inject]
	public MapViewCreatedSignal mapViewCreatedSignal { get; set; }

	[Inject]
	public SoundService soundService { get; set; }

	public override void OnRegister()
	{
		startGameplaySignal.AddListener(OnStartGameplay);

		gameplayWonCompleteSignal.AddListener(OnGameplayAnimationsCompleted);

		view.SingleAnimationCompleted += OnSingleAnimationCompleted;
		view.MultipleAnimationsCompleted += OnMultipleAnimationsCompleted;

		mapViewCreatedSignal.AddListener(OnMapViewCreated);
	}

	private void OnStartGameplay()
	{
		view.AnimateOneCircleWithMaskWithoutCollider(touchPositionContainer.lastTouchPosition, colorConfigProvider.GetForegroundOnColor());

		soundService.PlayInitiSound();
	}

	/// <summary>
	/// Has to run before a won-complete signal, because
	/// AnimateMultipleCirclesWithoutMaskWithCollider iterates the stored map's source tiles.
	/// </summary>
	private void OnMapViewCreated(MapView mapView)
	{
		view.SetNewMapViewReference(mapView);
	}

	private void OnGameplayAnimationsCompleted()
	{
		view.AnimateMultipleCirclesWithoutMaskWithCollider(colorConfigProvider.GetForegroundOnColor());

		soundService.PlayWinSound();
	}

	public override void OnRemove()
	{
		startGameplaySignal.RemoveListener(OnStartGameplay);

		gameplayWonCompleteSignal.RemoveListener(OnGameplayAnimationsCompleted);

		view.SingleAnimationCompleted -= OnSingleAnimationCompleted;
		view.MultipleAnimationsCompleted -= OnMultipleAnimationsCompleted;

		mapViewCreatedSignal.RemoveListener(OnMapViewCreated);
	}

	/// <summary>
	/// Raised once per single circle, when its scale tween finishes.
	/// </summary>
	private void OnSingleAnimationCompleted()
	{
		animationCompletedSignal.Dispatch();
	}

	/// <summary>
	/// Raised only after every circle of the multi-circle batch has finished.
	/// </summary>
	private void OnMultipleAnimationsCompleted()
	{
		invertAnimationCompletedSignal.Dispatch();
	}
}
