/*
 * On click, clears the save's rateMessageEnabled flag and reports a rate-message never event,
 * without closing anything.
 */
using UnityEngine;
using BI.Analytics;

public class NeverButtonMediator : ButtonMediator<NeverButton>
{
	[Inject]
	public IPlayerSave playerSave { get; set; }

	[Inject]
	public IAnalyticsService analyticsService { get; set; }

	protected override void OnClick()
	{
		playerSave.rateMessageEnabled = false;
		analyticsService.ReportEvent(AnalyticsConstants.Event.RATE_MESSAGE_NEVER_CLICKED);
	}
}
