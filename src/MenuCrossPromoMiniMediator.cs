/*
 * Shows a small cross-promo button when the menu opens, but only once the model reports the mini
 * as ready and its sprite is set. Showing reports a shown event carrying the image URL, the bundle
 * ID and the source "mini". Closing the menu hides the button. A click reports a clicked event
 * with the same parameters, opens the app URL and records the bundle ID as clicked in the player
 * save.
 */
using BI.Analytics;
using UnityEngine;

public class MenuCrossPromoMiniMediator : ButtonMediator<MenuCrossPromoMiniView>
{
    [Inject]
    public ShowHideMenuSignal menuSignal { get; set; }
    [Inject]
    public IAnalyticsService analyticsService { get; set; }
    [Inject]
    public IPlayerSave playerSave { get; set; }
    [Inject]
    public CrossPromoModel crossPromoModel { get; set; }

    public override void OnRegister()
    {
        menuSignal.AddListener(OnMenuSignal);
    }

    void OnMenuSignal(bool on)
    {
        if (on)
        {
            // If either check fails, nothing is shown and no shown event is sent.
            if (crossPromoModel.isMiniReady && crossPromoModel.data.miniSprite != null)
            {
                view.Show(crossPromoModel.data.miniSprite);
                analyticsService.ReportEvent(AnalyticsConstants.Event.CROSS_SELL_SHOWN, new AnalyticsParameter(AnalyticsConstants.Parameter.CROSS_SELL_IMG, crossPromoModel.data.miniImageURL), new AnalyticsParameter(AnalyticsConstants.Parameter.CROSS_SELL_BUNDLE_ID, crossPromoModel.data.bundleID), new AnalyticsParameter(AnalyticsConstants.Parameter.CROSS_SELL_SOURCE, "mini"));
            }
        }
        else
        {
            // Called on every close, even when nothing was shown; the view's visible flag turns
            // that case into a no-op.
            view.Hide();
        }
    }

    public override void OnRemove()
    {
        menuSignal.RemoveListener(OnMenuSignal);
    }

    protected override void OnClick()
    {
        analyticsService.ReportEvent(AnalyticsConstants.Event.CROSS_SELL_CLICKED, new AnalyticsParameter(AnalyticsConstants.Parameter.CROSS_SELL_IMG, crossPromoModel.data.miniImageURL), new AnalyticsParameter(AnalyticsConstants.Parameter.CROSS_SELL_BUNDLE_ID, crossPromoModel.data.bundleID), new AnalyticsParameter(AnalyticsConstants.Parameter.CROSS_SELL_SOURCE, "mini"));
        Application.OpenURL(crossPromoModel.data.appURL);
        // Runs after the clicked event and the URL open, in that order.
        playerSave.SetCrossPromoClicked(crossPromoModel.data.bundleID);
    }
}
