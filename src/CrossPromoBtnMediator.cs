using BI.Analytics;
using UnityEngine;

/// <summary>
/// Opens the promoted app's page, marks its bundle clicked so it is not promoted again, and
/// reports the click.
/// </summary>
public class CrossPromoBtnMediator : ButtonMediator<CrossPromoBtnView>
{
    [Inject]
    public IAnalyticsService analyticsService { get; set; }

    [Inject]
    public IPlayerSave playerSave { get; set; }

    protected override void OnClick()
    {
        analyticsService.ReportEvent(AnalyticsConstants.Event.CROSS_SELL_CLICKED, new AnalyticsParameter(AnalyticsConstants.Parameter.CROSS_SELL_IMG, view.data.imageURL), new AnalyticsParameter(AnalyticsConstants.Parameter.CROSS_SELL_BUNDLE_ID, view.data.bundleID), new AnalyticsParameter(AnalyticsConstants.Parameter.CROSS_SELL_SOURCE, "full"));
        Application.OpenURL(view.data.appURL);
        playerSave.SetCrossPromoClicked(view.data.bundleID);
    }
}
