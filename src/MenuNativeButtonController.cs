/*
 * Handles the Android back button. If the menu view is on, it simulates a pointer click on the
 * assigned button; otherwise it opens the application quit window.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class MenuNativeButtonController : AndroidNativeButton
{
	[SerializeField]
	private MenuButtonView menuButtonView;

	[SerializeField]
	private Button button;

	[Inject]
	public WindowFactory windowFactory { get; set; }
	protected override void OnBack()
	{
		if (menuButtonView != null && menuButtonView.on && button != null)
		{
			PointerEventData pointer = new PointerEventData(EventSystem.current);
			ExecuteEvents.Execute(button.gameObject, pointer, ExecuteEvents.pointerClickHandler);
		}
		else
		{
			windowFactory.CreateApplicationQuitWindow().Show();
		}
	}
}
