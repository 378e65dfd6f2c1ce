/*
 * Slides the top panel in when ShowHideMenuSignal carries true, and out when it carries false.
 */
using strange.extensions.mediation.impl;
using BI.Strange;

public class TopPanelMediator : BIMediator<TopPanelView> {

	[Inject] public ShowHideMenuSignal menuSignal { get; set; }

	public override void OnRegister () {
		menuSignal.AddListener (OnMenuSignal);
	}

	void OnMenuSignal (bool on) {
		if (on) {
			view.Show ();
		} else {
			view.Hide ();
		}
	}

	public override void OnRemove () {
		menuSignal.RemoveListener (OnMenuSignal);
	}
}
