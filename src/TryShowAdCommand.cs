/*
 * Handles each TryShowAdSignal: it reports the attempt, then does nothing more until maxLevelID
 * reaches adFreeLevelNumber. For non-focus requests, a once-a-day rate window takes precedence and
 * ends the command. Otherwise an interstitial is shown if noAds is off and one is ready. If the
 * daily IAP window conditions also hold, the command is retained and opens the IAP window when the
 * ad closes.
 */
using BI.Ads;
using UnityEngine;
using System;
using strange.extensions.command.impl;

public class TryShowAdCommand : Command
{
    [Inject]
    public IPlayerSave playerSave { get; set; }
    [Inject]
    public GeneralParametersProvider generalParametersProvider { get; set; }
    [Inject]
    public IAdService adService { get; set; }
    [Inject]
    public BI.Analytics.IAnalyticsService analyticsService { get; set; }
    [Inject]
    public CrossPromoModel crossPromoModel { get; set; }
    [Inject]
    public WindowFactory windowFactory { get; set; }
    [Inject]
    public bool focussRegainedSource { get; set; }

    public override void Execute()
    {
        analyticsService.ReportEvent(AnalyticsConstants.Event.TRY_SHOW_AD,
            new BI.Analytics.AnalyticsParameter(AnalyticsConstants.Parameter.IS_ONLINE, (Application.internetReachability != NetworkReachability.NotReachable).ToString()),
            new BI.Analytics.AnalyticsParameter(AnalyticsConstants.Parameter.SHOW_AD_SOURCE, focussRegainedSource ? "focuss":"normal"));
        if (playerSave.maxLevelID >= generalParametersProvider.parameters.adFreeLevelNumber)
        {
            if (!focussRegainedSource)
            {
                if (playerSave.rateMessageEnabled)
                {
                    // The day key is year × 1000 + day of year, for example Y*1000 + 45. DayOfYear
                    // never exceeds 366, so each calendar day gets its own key.
                    if (playerSave.lastRateMessageShown != DateTime.Now.Year * 1000 + DateTime.Now.DayOfYear)
                    {
                        playerSave.lastRateMessageShown = DateTime.Now.Year * 1000 + DateTime.Now.DayOfYear;
                        windowFactory.CreateRateMessageWindow().Show();
                        analyticsService.ReportEvent(AnalyticsConstants.Event.RATE_MESSAGE_SHOWN);
                        // Returning here skips the interstitial for this request.
                        return; //don't wanna spam the user
                    }
                }
            }

            if (!playerSave.noAds && adService.isAdReady)
            {
                if (adService.ShowAd())
                {
                    analyticsService.ReportEvent(AnalyticsConstants.Event.INTERSTITIAL_SHOWN);

                    if (playerSave.iapWindowEnabled)
                    {
                        // All three must hold: no IAP window yet today, the player has reached the
                        // level threshold, and the remote parameter allows it.
                        if (playerSave.lastIAPWindowShown != DateTime.Now.Year * 1000 + DateTime.Now.DayOfYear &&
                            playerSave.maxLevelID >= generalParametersProvider.parameters.iapWindowFreeLevelNumber &&
                            generalParametersProvider.parameters.iapWindowEnabled)
                        {
                            // Subscribe first, then Retain, so the command stays alive until the
                            // ad service raises OnAdClose.
                            adService.OnAdClose += OnAdClosed;
                            Retain();//wait until adservice calls on the callback
                        }
                    }
                }
            }
        }
    }

    private void OnAdClosed()
    {
        // Unsubscribes so later ad closes don't open the window again from this command.
        adService.OnAdClose -= OnAdClosed;
        analyticsService.ReportEvent(AnalyticsConstants.Event.IAP_WINDOW_SHOWN, AnalyticsConstants.Parameter.IAP_WINDOW_ORIGIN, "auto");

        windowFactory.CreateIAPWindow("auto").Show();
        Release();//unlock command
    }
}
