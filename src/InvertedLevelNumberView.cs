/*
 * Shows the level number as text and recolours it with tweens that begin halfway through the
 * invert animation.
 */
using UnityEngine;
using UnityEngine.UI;
using strange.extensions.mediation.impl;
using DG.Tweening;

[RequireComponent(typeof(Text))]
public class InvertedLevelNumberView : View
{
	private Text text;

	protected override void Awake()
	{
		base.Awake();
		text = GetComponent<Text>();
	}

	public void SetText(int number)
	{
		// The level index is zero-based, so 0 is shown as "#1".
		text.text = "#" + (number + 1);
	}

	public void SetColor(Color color, float alpha, bool instantenous = false)
	{
		Color newColor = color;
		newColor.a = alpha;
		if(instantenous)
		{
			text.color = newColor;
		}
		else
		{
			// Waits half of INVERT_DURATION, then tweens for half of TRANSITION_DURATION.
			text.DOColor(newColor, AnimationConstants.TRANSITION_DURATION / 2).SetDelay(AnimationConstants.INVERT_DURATION / 2);
		}
	}

	public void InvertColor(Color color, float alpha)
	{
		Color newColor = color;
		newColor.a = alpha;
		// Waits half of INVERT_DURATION, then tweens for the other half, so the tween ends at the
		// full invert duration.
		text.DOColor(newColor, AnimationConstants.INVERT_DURATION / 2).SetDelay(AnimationConstants.INVERT_DURATION / 2);
	}
}
