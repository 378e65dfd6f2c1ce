/*
 * On click, reports a purchase-window-closed event tagged with the window's origin string, then
 * closes the window.
 */
using BI.Analytics;

public class IAPWindowCloseButtonMediator : ButtonMediator<IAPWindowCloseButton>
{
	[Inject]
	public IAnalyticsService analyticsService { get; set; }

	protected override void OnClick()
	{
		analyticsService.ReportEvent(AnalyticsConstants.Event.IAP_WINDOW_CLOSED, AnalyticsConstants.Parameter.IAP_WINDOW_ORIGIN, view.origin);
		view.Close();
	}
}
