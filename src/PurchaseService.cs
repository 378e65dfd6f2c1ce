using BI.Analytics;

/// <summary>
/// Buys "no ads" through the store. Only a paid answer sets noAds, reports the purchase and
/// dispatches IAPTransactionCompletedSignal; any other answer changes nothing.
/// </summary>
public class PurchaseService
{
    public const string NO_ADS_PRODUCT_ID = "no_ads";

    [Inject]
    public IPlayerSave playerSave { get; set; }

    [Inject]
    public IAnalyticsService analyticsService { get; set; }

    [Inject]
    public IAPTransactionCompletedSignal transactionCompletedSignal { get; set; }

    public void BuyNoAds()
    {
        analyticsService.ReportEvent("itemBuyClicked", "itemType", NO_ADS_PRODUCT_ID);
        Billing.Store.Buy(NO_ADS_PRODUCT_ID, OnBuyCompleted);
    }

    private void OnBuyCompleted(bool paid)
    {
        if (paid)
        {
            playerSave.noAds = true;
            analyticsService.ReportEvent("itemBought", "itemType", NO_ADS_PRODUCT_ID);
            transactionCompletedSignal.Dispatch();
        }
    }
}
