/*
 * Ties the slide-in button to the menu signal, opens the page when it is clicked and reports which
 * way it opened.
 */
using BI.Analytics;
using UnityEngine;

public class FacebookButtonMediator : ButtonMediator<FacebookButton>
{
    [Inject]
    public ShowHideMenuSignal menuSignal
    {
        get;
        set;
    }

    [Inject]
    public IAnalyticsService analyticsService
    {
        get;
        set;
    }

    public override void OnRegister()
    {
        // OnRemove removes this listener, so a removed view is not driven by later menu signals.
        menuSignal.AddListener(OnMenuSignal);
    }

    private void OnMenuSignal(bool on)
    {
        if (on)
        {
            view.Show();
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
        // When the app package is installed, the page opens through the app scheme and the event
        // records application; otherwise the web page opens and it records browser.
        if (PackageManagerAsistant.IsAppInstalled("com.facebook.katana"))
        {
            Application.OpenURL("fb://page/1000000000000001");
            analyticsService.ReportEvent(AnalyticsConstants.Event.FACEBOOK_ICON_CLICKED, AnalyticsConstants.Parameter.FACEBOOK_OPEN_MODE, "application");
        }
        else
        {
            Application.OpenURL("https://www.facebook.com/samplestudiopage");
            analyticsService.ReportEvent(AnalyticsConstants.Event.FACEBOOK_ICON_CLICKED, AnalyticsConstants.Parameter.FACEBOOK_OPEN_MODE, "browser");
        }
    }
}
