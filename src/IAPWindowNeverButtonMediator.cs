/*
 * On click, clears the save's iapWindowEnabled flag and reports the click with the window origin;
 * unlike the close button, it leaves the window open.
 */
using UnityEngine;
using BI.Analytics;

public class IAPWindowNeverButtonMediator : ButtonMediator<IAPWindowNeverButton>
{
    [Inject]
    public IPlayerSave playerSave { get; set; }

    [Inject]
    public IAnalyticsService analyticsService { get; set; }

    protected override void OnClick()
    {
        playerSave.iapWindowEnabled = false;
        analyticsService.ReportEvent(AnalyticsConstants.Event.IAP_WINDOW_NEVER_CLICKED, AnalyticsConstants.Parameter.IAP_WINDOW_ORIGIN, view.origin);
    }
}
