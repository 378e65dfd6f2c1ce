/*
 * Slides and fades the top panel between an off-screen reference position and its layout position,
 * and Start hides it at launch.
 */
using UnityEngine;
using strange.extensions.mediation.impl;
using DG.Tweening;

public class TopPanelView : View {

	[SerializeField] private Transform startingPositionTransform;

	private Transform transform;
	private Vector3 startingPosition;
	private Vector3 targetPosition;

	[SerializeField] private CanvasGroup canvasGroup;

	protected override void Awake () {
		base.Awake ();

		transform = GetComponent<Transform>();
	}

	protected override void Start () {
		base.Start ();

		startingPosition = startingPositionTransform.localPosition;
		// The layout position from the scene becomes the on-screen target, so it is captured
		// before the panel is moved away.
		targetPosition = transform.localPosition;
		transform.localPosition = startingPosition;
	}

	public void Show () {
		transform.DOKill ();
		canvasGroup.DOKill ();

		// Snapping to the start point makes every show play the full slide, even when a hide was
		// cut off halfway.
		transform.localPosition = startingPosition;

		transform.DOLocalMove (targetPosition, 
			AnimationConstants.MENU_SHOW_DURATION, false).SetEase (Ease.OutBack);
		canvasGroup.DOFade (1, AnimationConstants.MENU_SHOW_DURATION).SetEase (Ease.OutBack);
	}

	public void Hide () {
		transform.DOKill ();
		canvasGroup.DOKill ();

		transform.localPosition = targetPosition;

		transform.DOLocalMove (startingPosition, 
			AnimationConstants.MENU_HIDE_DURATION, false).SetEase (Ease.InBack);
		canvasGroup.DOFade (0, AnimationConstants.MENU_HIDE_DURATION).SetEase(Ease.InBack);
	}
}
