/*
 * Fades the logo out, restores its full opacity, or recolours it.
 */
using UnityEngine;
using UnityEngine.UI;
using strange.extensions.mediation.impl;
using DG.Tweening;

[RequireComponent(typeof(Image))]
public class LogoView : View
{
	private Image image;

	protected override void Awake()
	{
		base.Awake();
		image = GetComponent<Image>();
	}

	public void Hide()
	{
		// Tweens only alpha to 0 over SCREENSHOT_TRANSIT_DURATION and leaves the RGB unchanged.
		image.DOFade(0, AnimationConstants.SCREENSHOT_TRANSIT_DURATION);
	}

	public void Show()
	{
		Color color = image.color;
		color.a = 1;
		image.color = color;
	}

	public void ChangeColor(Color color)
	{
		Color newColor = color;
		// The new colour starts transparent, so the logo stays invisible until Show sets the alpha
		// to 1.
		newColor.a = 0;
		image.color = newColor;
	}
}
