/*
 * Plays one expanding, fading circle and reports when it ends. Animate resets the circle to a
 * small scale at a world position. It then tweens the scale until the circle spans the main
 * orthographic camera's view measured from that point, and fades the sprite to transparent at the
 * same time. When the scale tween finishes, AnimationCompleted hides the renderer, mask and
 * collider and raises OnAnimationCompleted. isReady is true while the renderer is disabled, so a
 * pool can reuse the instance.
 */
using DG.Tweening;
using strange.extensions.mediation.impl;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class AnimatedCircle : View
{
	[SerializeField]
	private SpriteMask spriteMask;

	[SerializeField]
	private float minimizeSize;

	[SerializeField]
	private SpriteRenderer spriteRenderer;
		
	public UnityAction<AnimatedCircle> OnAnimationCompleted;

	private CircleCollider2D circleCollider;

	private Transform transform;

	public bool isReady
	{
		get
		{
			return !spriteRenderer.enabled;
		}
	}

	protected override void Awake()
	{
		base.Awake();

		transform = GetComponent<Transform>();
		circleCollider = GetComponent<CircleCollider2D>();
		// The collider starts off and is only switched on by Animate when colliderEnabled is true.
		circleCollider.enabled = false;

	}

	public void Animate(Vector2 position, Color color, float alpha, float duration, bool spriteMaskEnabled, bool colliderEnabled)
	{
		spriteRenderer.enabled = true;
		circleCollider.enabled = colliderEnabled;
		spriteMask.enabled = spriteMaskEnabled;

		// The two-argument Vector3 constructor sets z to 0.
		transform.localScale = new Vector3(minimizeSize, minimizeSize);

		// Stops any tween still running on this transform, so a circle restarted mid-animation is
		// not resized or completed by the earlier tween.
		transform.DOKill();

		transform.position = position;

		if(spriteRenderer.color == color)
		{
			spriteRenderer.color = Color.white;
		}
		else
		{
			spriteRenderer.color = color;
		}

		float height = Camera.main.orthographicSize;
		float width = height * Camera.main.aspect;

		// Adds the point's distance from the origin on each axis to the camera's half-extents. For
		// example, orthographicSize 5 and aspect 2 give height 5 and width 10; at position (1, -2)
		// these become 7 and 11, so dist = sqrt(121 + 49) ≈ 13.04 and the target scale is ≈ 26.08.
		height += Mathf.Abs(position.y);
		width += Mathf.Abs(position.x);

		float dist = Mathf.Sqrt(width * width + height * height);

		// Only this scale tween triggers AnimationCompleted; the fade tween below has its own
		// completion.
		transform.DOScale(dist * 2f, duration)
			.OnComplete(AnimationCompleted)
			.SetEase(Ease.OutSine);

		Color transparency = color;
		transparency.a = alpha;

		spriteRenderer.color = transparency;

		// On completion the fade forces alpha to exactly 0, keeping the tinted color.
		spriteRenderer.DOFade(0f, duration).OnComplete(() => { Color c = spriteRenderer.color; c.a = 0f; spriteRenderer.color = c; }).SetEase(Ease.InCubic);
	}

	private void AnimationCompleted()
	{
		spriteRenderer.enabled = false;
		spriteMask.enabled = false;
		circleCollider.enabled = false;

		if (null != OnAnimationCompleted)
		{
			OnAnimationCompleted(this);
		}
	}
}
