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
        analyticsService.ReportEvent("crossSellClicked", new AnalyticsParameter("crossSellIMG", view.data.imageURL), new AnalyticsParameter("crossSellBundleID", view.data.bundleID), new AnalyticsParameter("crossSellSource", "full"));
        Application.OpenURL(view.data.appURL);
        playerSave.SetCrossPromoClicked(view.data.bundleID);
    }
}
