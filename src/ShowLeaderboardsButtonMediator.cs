using BI.Analytics;
using BI.Social;
using BI.Windows;

/// <summary>
/// On click, reports analytics, shows a loader, turns on automatic social sign-in in the player
/// save and asks the social service to open the leaderboard UI. An authentication error handler is
/// attached on the first click. On error it closes loaders, shows an error window and detaches;
/// OnRemove detaches it as well.
/// </summary>
public class ShowLeaderboardsButtonMediator : ButtonMediator<ShowLeaderboardsButtonView>
{
    [Inject]
    public SocialService socialService { get; set; }

    [Inject]
    public WindowFactory windowFactory { get; set; }

    [Inject]
    public IPlayerSave playerSave { get; set; }

    [Inject]
    public IAnalyticsService analyticsService { get; set; }

    bool attached;

    protected override void OnClick()
    {
        base.OnClick();
        analyticsService.ReportEvent(AnalyticsConstants.Event.LEADERBOARDS_BUTTON_CLICKED);

        if (!attached)
        {
            socialService.OnAuthenticateError += OnAuthenticateError;
            attached = true;
        }

        windowFactory.CreateLoader(3).Show();
        // Sets the same flag that GPSButtonMediator reads in Refresh, so opening leaderboards also
        // turns on automatic sign-in.
        playerSave.autoAuthenticateSocial = true;
        socialService.ShowLeaderboardUI();
    }

    void OnAuthenticateError()
    {
        WindowManager.HideAll<LoaderWindow>();
        var error = windowFactory.CreateErrorWindow();
        error.Show();


        if (attached)
        {
            socialService.OnAuthenticateError -= OnAuthenticateError;
            attached = false;
        }
    }

    public override void OnRemove()
    {
        if (attached)
        {
            socialService.OnAuthenticateError -= OnAuthenticateError;
            attached = false;
        }
        base.OnRemove();
    }
}
