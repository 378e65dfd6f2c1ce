/*
 * Animates the rewarded-level banner. It slides between its layout position and an off-screen
 * reference, and fades as a whole through a CanvasGroup. A countdown image pulses while it fills,
 * then raises CountDownEnded. Start must run before Show, Hide or StartCountDown, because it
 * captures the positions and the fill's base alpha.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Events;
using DG.Tweening;
using UnityEngine.UI;

[RequireComponent(typeof(Image))]
public class RewardedLevelButtonView : ButtonView {

	private Image image;

    private Vector3 positionOnScreen;
    [SerializeField] private RectTransform positionOffScreenTransform;
    private Vector3 positionOffScreen;

	[SerializeField] private Image fillImage;
	[SerializeField] private float fixedMaximumFill;
	private float fillImageAlpha;

	public UnityAction CountDownEnded;

	[SerializeField] private CanvasGroup canvasGroup;

	/// <summary>
	/// Hides the inherited transform property behind the cached RectTransform.
	/// </summary>
	private RectTransform transform;

	protected override void Start () {
		base.Start();

		image = GetComponent<Image>();

		transform = GetComponent<RectTransform>();

		positionOnScreen = transform.localPosition;
		positionOffScreen = positionOffScreenTransform.localPosition;

		transform.localPosition = positionOffScreen;

		// Saved so each countdown restarts the pulse from the original alpha, not from wherever
		// the last loop stopped.
		fillImageAlpha = fillImage.color.a;
	}

	public void StartCountDown (float time) { 
		fillImage.fillAmount = 0;
		fillImage.DOKill ();

		Color color = fillImage.color;
		color.a = fillImageAlpha;
		fillImage.color = color;
	
		fillImage.DOFade (0.7f, 0.45f)
			.SetEase (Ease.Linear)
			.SetLoops (-1, LoopType.Yoyo);

		// With fixedMaximumFill 0.9 and time 5, the fill eases to 0.9 over five seconds, and
		// OnCountDownCompleted then snaps it to 1.
		fillImage.DOFillAmount (fixedMaximumFill, time).SetEase (Ease.OutSine).OnComplete (OnCountDownCompleted);
	}

	public void HideInstantly () { 
		canvasGroup.DOKill ();
		canvasGroup.alpha = 0;
	}

	public void FadeIn () { 
		canvasGroup.DOKill ();
		canvasGroup.DOFade(1, AnimationConstants.SCREENSHOT_TRANSIT_DURATION); 
	}

	void OnCountDownCompleted () {
		// Also stops the endless pulse loop started in StartCountDown.
		fillImage.DOKill ();
		fillImage.fillAmount = 1;
		if (CountDownEnded != null) {
			CountDownEnded ();
		}
	}

	public void Show () { 
		transform.DOKill ();
		transform.DOLocalMove (positionOnScreen, AnimationConstants.REWARDED_LEVEL_BANNER_SHOW, false).SetEase (Ease.OutBack);
	}

	public void Hide () { 
		transform.DOKill ();
		transform.DOLocalMove (positionOffScreen, AnimationConstants.REWARDED_LEVEL_BANNER_SHOW, false).SetEase (Ease.InBack);
	}

	public void SetColor (Color color, Color fillColor) {
		image.color = color;
		fillImage.color = fillColor;
	}
}
