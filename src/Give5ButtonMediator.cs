using BI.Analytics;
using UnityEngine;

/// <summary>
/// Opens the game's store page for a rating and turns the rate prompt off for good.
/// </summary>
public class Give5ButtonMediator : ButtonMediator<Give5Button>
{
    [Inject]
    public IPlayerSave playerSave { get; set; }

    [Inject]
    public IAnalyticsService analyticsService { get; set; }

    protected override void OnClick()
    {
        analyticsService.ReportEvent(AnalyticsConstants.Event.RATE_MESSAGE_GIVE5_CLICKED);
        Application.OpenURL("market://details?id=" + Application.identifier);
        playerSave.rateMessageEnabled = false;
    }
}
