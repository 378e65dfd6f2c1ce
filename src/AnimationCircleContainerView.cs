/*
 * Keeps a growing pool of AnimatedCircle instances parented under this object and starts them.
 * GetCircle returns the first circle whose isReady is true, or instantiates and stores a new one.
 * The single-circle method forwards completion to SingleAnimationCompleted. The multiple method
 * starts one circle per source tile of the stored MapView, counts them in
 * multipleAnimationsPending, and raises MultipleAnimationsCompleted only when that count returns
 * to zero. Each completion handler unsubscribes from its invoking circle, so a reused circle does
 * not report to an old handler.
 */
using strange.extensions.mediation.impl;
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine.UI;
using UnityEngine.Events;

public class AnimationCircleContainerView : View
{
	[SerializeField]
	private AnimatedCircle animatedCirclePrefab;

	private List<AnimatedCircle> animatedCirclePool;

	public UnityAction SingleAnimationCompleted;
	public UnityAction MultipleAnimationsCompleted;

	[SerializeField]
	private float oneCircleAlpha;

	private MapView mapViewReference;

	[SerializeField]
	private float multipleCirclesAplha;

	private int multipleAnimationsPending;

	protected override void Awake()
	{
		base.Awake();

		InitializePool();
	}

	private void InitializePool()
	{
		animatedCirclePool = new List<AnimatedCircle>();

		// Three circles are created up front; the pool only grows after that and never shrinks.
		animatedCirclePool.Add(Instantiate(animatedCirclePrefab, transform));
		animatedCirclePool.Add(Instantiate(animatedCirclePrefab, transform));
		animatedCirclePool.Add(Instantiate(animatedCirclePrefab, transform));
	}

	public void SetNewMapViewReference(MapView mapView)
	{
		mapViewReference = mapView;
	}

	/// <summary>
	/// Animate enables the renderer at once, so a circle taken during a loop is not ready again and
	/// will not be handed out twice in the same loop.
	/// </summary>
	private AnimatedCircle GetCircle()
	{
		foreach (var animatedCircle in animatedCirclePool)
		{
			if (animatedCircle.isReady)
			{
				return animatedCircle;
			}
		}

		AnimatedCircle newCircle = Instantiate(animatedCirclePrefab, transform);

		animatedCirclePool.Add(newCircle);

		return newCircle;
	}

	public void AnimateOneCircleWithMaskWithoutCollider(Vector2 position, Color color)
	{
		AnimatedCircle animatedCircle = GetCircle();

		animatedCircle.OnAnimationCompleted += OnSingleAnimationCompleted;

		animatedCircle.Animate(position, color, oneCircleAlpha, AnimationConstants.TRANSITION_DURATION, true, false);
	}

	public void AnimateMultipleCirclesWithoutMaskWithCollider(Color color)
	{
		// Needs SetNewMapViewReference to have been called first. With no source tiles the counter
		// stays at 0 and MultipleAnimationsCompleted is never raised.
		foreach (var tile in mapViewReference.sourceTileViews)
		{
			AnimatedCircle animatedCircle = GetCircle();

			animatedCircle.OnAnimationCompleted += OnMultipleAnimationsCompleted;

			multipleAnimationsPending++;

			animatedCircle.Animate(tile.transform.position, color, multipleCirclesAplha, AnimationConstants.INVERT_DURATION, false, true);
		}
	}

	private void OnSingleAnimationCompleted(AnimatedCircle invoker)
	{
		invoker.OnAnimationCompleted -= OnSingleAnimationCompleted;

		if (null != SingleAnimationCompleted)
		{
			SingleAnimationCompleted();
		}
	}

	private void OnMultipleAnimationsCompleted(AnimatedCircle invoker)
	{
		invoker.OnAnimationCompleted -= OnMultipleAnimationsCompleted;

		// For example, three tiles raise the counter to 3, and only the third completion brings it
		// to 0 and raises the event.
		if(--multipleAnimationsPending == 0)
		{
			if (null != MultipleAnimationsCompleted)
			{
				MultipleAnimationsCompleted();
			}
		}
	}
}
