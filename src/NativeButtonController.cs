/*
 * Turns the inherited OnBack hook into a simulated click on the assigned UI button.
 */
using BI.Util;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Button = UnityEngine.UI.Button;

[RequireComponent(typeof(UnityEngine.UI.Button))]
public class NativeButtonController : AndroidNativeButton {
	/// <summary>
	/// Exposes the inherited priority field as a public property.
	/// </summary>
	public int overridedPriority { get => priority; set => priority = value; }

	[SerializeField]
	private Button button;

	protected override void OnBack() {
		// An unassigned button makes OnBack do nothing.
		if (button != null) {
			PointerEventData pointerEventData = new PointerEventData(EventSystem.current);
			// The click goes through ExecuteEvents, so the button's pointer-click handlers run as
			// if it was tapped.
			ExecuteEvents.Execute(button.gameObject, pointerEventData, ExecuteEvents.pointerClickHandler);
		}
	}

}
