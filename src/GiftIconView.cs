/*
 * Applies a tint and alpha to the icon's Image, either at once or through DOTween over the shared
 * animation durations.
 */
using UnityEngine;
using strange.extensions.mediation.impl;
using UnityEngine.UI;
using DG.Tweening;

public class GiftIconView : View
{
    [SerializeField]
    private Image image;

	/// <summary>
	/// The alpha argument replaces the colour's own alpha. Without the instant flag, the change
	/// tweens over TRANSITION_DURATION.
	/// </summary>
	public void SetColor(Color color, float alpha, bool instantenous = false)
	{
        Color newColor = color;
		newColor.a = alpha;
		if(instantenous)
        {
            image.color = newColor;
		}
		else
		{
			image.DOColor(newColor, AnimationConstants.TRANSITION_DURATION);
		}
	}

	public void InvertColor(Color color, float alpha)
	{
		Color newColor = color;
		newColor.a = alpha;
		image.DOColor(newColor, AnimationConstants.INVERT_DURATION);
	}
}
