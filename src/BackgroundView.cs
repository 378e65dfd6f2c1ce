/*
 * Stretches this mesh to cover the main orthographic camera's view. It sets the top and bottom
 * gradient colors on the renderer's own material, either at once or by tween.
 */
using strange.extensions.mediation.impl;
using DG.Tweening;
using UnityEngine;
using BI.Map;

public class BackgroundView : View
{
	private MeshRenderer meshRenderer;

	private Transform transform;

	private Material materialCopy;

	protected override void Awake()
	{
		base.Awake();

		transform = GetComponent<Transform>();
		meshRenderer = GetComponent<MeshRenderer>();
		// Scales to the full view size; for example, orthographicSize 5 and aspect 0.5 give (5,
		// 10).
		transform.localScale = new Vector2(Camera.main.orthographicSize * 2 * Camera.main.aspect, Camera.main.orthographicSize * 2);
		// Renderer.material gives this renderer its own material instance, so color changes do not
		// affect other renderers sharing the asset.
		materialCopy = meshRenderer.material;
	}

	public void SetColor(GradientColors colors, bool instantenous = false)
	{
		if(instantenous)
		{
			materialCopy.SetColor("_TopColor", colors.topColor);
			materialCopy.SetColor("_BottomColor", colors.bottomColor);
		}
		else
		{
			// Kills earlier color tweens so two transitions never compete for the same properties.
			materialCopy.DOKill();
			materialCopy.DOColor(colors.topColor, "_TopColor", AnimationConstants.TRANSITION_DURATION);
			materialCopy.DOColor(colors.bottomColor, "_BottomColor", AnimationConstants.TRANSITION_DURATION);
		}
	}
}
