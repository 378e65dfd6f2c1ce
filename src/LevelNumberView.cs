/*
 * Shows the level number as text and tints it, either at once or by tween.
 */
using UnityEngine;
using UnityEngine.UI;
using strange.extensions.mediation.impl;
using DG.Tweening;

[RequireComponent(typeof(Text))]
public class LevelNumberView : View
{
	private Text text;

	protected override void Awake()
	{
		base.Awake();
		text = GetComponent<Text>();
	}

	public void SetText(int number)
	{
		// Shows the level number one-based; for example, 4 is shown as "#5".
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
			text.DOColor(newColor, AnimationConstants.TRANSITION_DURATION);
		}
	}

	public void InvertColor(Color color, float alpha)
	{
		Color newColor = color;
		newColor.a = alpha;
		text.DOColor(newColor, AnimationConstants.INVERT_DURATION);
	}
}
