/*
 * On click, only reports a rate-message not-now event; the injected player save is left untouched.
 */
using UnityEngine;
using BI.Analytics;

public class NotNowButtonMediator : ButtonMediator<NotNowButton>
{
	[Inject]
	public IPlayerSave playerSave { get; set; }

	[Inject]
	public IAnalyticsService analyticsService { get; set; }

	protected override void OnClick()
	{
		analyticsService.ReportEvent(AnalyticsConstants.Event.RATE_MESSAGE_NOTNOW_CLICKED);
	}
}
