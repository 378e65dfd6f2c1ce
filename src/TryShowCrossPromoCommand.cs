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
            analyticsService.ReportEvent(AnalyticsConstants.Event.CROSS_SELL_SHOWN, new AnalyticsParameter(AnalyticsConstants.Parameter.CROSS_SELL_IMG, crossPromoModel.data.imageURL), new AnalyticsParameter(AnalyticsConstants.Parameter.CROSS_SELL_BUNDLE_ID, crossPromoModel.data.bundleID), new AnalyticsParameter(AnalyticsConstants.Parameter.CROSS_SELL_SOURCE, "full"));
        }
    }
}
