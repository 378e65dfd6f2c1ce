/*
 * A button that tells short presses from long presses by timing how long the pointer stays down. A
 * press latches the real time, and Update fires OnLongClick once the threshold has passed.
 * Releasing before then fires OnShortClick. Both paths clear the down flag, so each press raises
 * at most one of the two callbacks.
 */
using DG.Tweening;
using strange.extensions.mediation.impl;
using UnityEngine.EventSystems;
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Button))]
public class LevelOrientationButton : View, IPointerDownHandler, IPointerUpHandler
{
	public UnityEngine.Events.UnityAction OnShortClick;
	public UnityEngine.Events.UnityAction OnLongClick;

    [SerializeField]
	private float longClickTreshold;

	[SerializeField]
	private float mSceneChangeDelay;

	private float latchedTime;
	private bool down;

	private Button mButton;

	public Button button { get { return mButton; } }
	public float sceneChangeDelay { get { return mSceneChangeDelay; } }

#region Strange
	protected override void Awake()
	{
		mButton = GetComponent<Button>();
	}
#endregion

#region Unity events
	public void OnPointerDown(PointerEventData eventData)
	{
		if(!mButton.interactable)
		{
			return;
		}

		AnimateOnPointerDown();

		// Real time is used, so the measurement ignores Time.timeScale.
		latchedTime = Time.realtimeSinceStartup;
		down = true;
	}

	private void Update()
	{
		// Example: with a threshold of 0.5 and a press at 10.0, OnLongClick fires on the first
		// frame at or after 10.5.
		if((Time.realtimeSinceStartup - latchedTime) >= longClickTreshold && down)
		{
			if(!mButton.interactable)
			{
				return;
			}

			if(OnLongClick != null)
			{
				OnLongClick();
			}
			// Clearing this flag stops the later pointer-up from also firing a short click.
			down = false;
		}		
	}

	public void OnPointerUp(PointerEventData eventData)
	{
		AnimateOnPointerUp();

		// The short click fires only if the long click has not already consumed the press and the
		// button is still interactable.
		if(down && mButton.interactable)
		{
			if(OnShortClick != null)
			{
				OnShortClick();
			}
		}
		down = false;
	}

	private void AnimateOnPointerDown()
	{
		transform.DOScale(1.5f, 0.05f);
	}

	private void AnimateOnPointerUp()
	{
		transform.DOScale(1f, 0.1f);
	}
	#endregion
}
