using BI.Analytics;
using UnityEngine;

/// <summary>
/// Shows the mini cross-promotion when the menu opens and reports its views and clicks.
/// </summary>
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
            // Shown only when the model is ready and the sprite has loaded; otherwise nothing is
            // shown and no view is reported.
            if (crossPromoModel.isMiniReady && crossPromoModel.data.miniSprite != null)
            {
                view.Show(crossPromoModel.data.miniSprite);
                // These parameters match the click event so shown and clicked counts can be paired
                // by image and bundle.
                analyticsService.ReportEvent("crossSellShown", new AnalyticsParameter("crossSellIMG", crossPromoModel.data.miniImageURL), new AnalyticsParameter("crossSellBundleID", crossPromoModel.data.bundleID), new AnalyticsParameter("crossSellSource", "mini"));
            }
        }
        else
        {
            view.Hide();
        }
    }

    public override void OnRemove()
    {
        menuSignal.RemoveListener(OnMenuSignal);
    }

    protected override void OnClick()
    {
        analyticsService.ReportEvent("crossSellClicked", new AnalyticsParameter("crossSellIMG", crossPromoModel.data.miniImageURL), new AnalyticsParameter("crossSellBundleID", crossPromoModel.data.bundleID), new AnalyticsParameter("crossSellSource", "mini"));
        Application.OpenURL(crossPromoModel.data.appURL);
        // The clicked bundle is stored after the store page opens.
        playerSave.SetCrossPromoClicked(crossPromoModel.data.bundleID);
    }
}
