using BI.Analytics;

public class IAPWindowCloseButtonMediator : ButtonMediator<IAPWindowCloseButton>
{
	[Inject]
	public IAnalyticsService analyticsService { get; set; }

	protected override void OnClick()
	{
		// Reported before closing, so the origin is read while the window is still open.
		analyticsService.ReportEvent("iapWindowClosed", "iapWindowOrigin", view.origin);
		view.Close();
	}
}
