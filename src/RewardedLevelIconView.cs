/*
 * Wraps the icon's Image, cached in Awake, so mediators can set its color.
 */
using UnityEngine;
using strange.extensions.mediation.impl;
using UnityEngine.UI;

[RequireComponent(typeof(Image))]
public class RewardedLevelIconView : View {

	private Image image;

	protected override void Awake () {
		base.Awake ();

		image = GetComponent<Image>();
	}

	public void SetColor (Color color) {
		image.color = color;
	}
}
