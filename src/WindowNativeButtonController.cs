/*
 * Back-button controller that gives up its priority unless its window is on top.
 */
using BI.Windows;

public class WindowNativeButtonController : NativeButtonController {
	public override int GetPriority() {
		// Returning -1 means the button only takes priority while its own window is the top
		// window.
		if (WindowManager.GetTopWindow() == null || WindowManager.GetTopWindow() != window) {
			return -1;
		}

		return base.GetPriority();
	}

	[UnityEngine.SerializeField]
	private Window window;

}
