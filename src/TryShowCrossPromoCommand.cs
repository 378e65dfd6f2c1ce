using BI.Analytics;
using strange.extensions.command.impl;

/// <summary>
/// Shows the full cross-promo window when a promo is ready and was not clicked.
/// </summary>
public class TryShowCrossPromoCommand : Command
{
    [Inject]
    public CrossPromoModel crossPromoModel { get; set; }

    [Inject]
    public WindowFactory windowFactory { get; set; }

    [Inject]
    public IAnalyticsService analyticsService { get; set; }

    public override void Execute()
    {
        if (crossPromoModel.isReady)
        {
            windowFactory.CreateCrossPromoWindow(crossPromoModel.data).Show();
            analyticsService.ReportEvent("crossSellShown", new AnalyticsParameter("crossSellIMG", crossPromoModel.data.imageURL), new AnalyticsParameter("crossSellBundleID", crossPromoModel.data.bundleID), new AnalyticsParameter("crossSellSource", "full"));
        }
    }
}
