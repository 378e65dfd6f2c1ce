/*
 * Drives the share button through a level. On start it marks the level unfinished and hides the
 * button in the foreground color; on a win it marks the level finished and shows the button in the
 * foreground-on color. A click plays a shutter sound, reports analytics and runs Share. Share
 * shows the logo, hides the button and captures the screen, then waits a frame before showing a
 * loader, sharing and restoring the button and logo.
 */
using BI.Analytics;
using System.Collections;
using UnityEngine;

public class ShareButtonMediator : ButtonMediator<ShareButton>
{
    [Inject]
    public IAnalyticsService analyticsService { get; set; }

    [Inject]
    public GameplayWonCompleteSignal gameplayWonCompleteSignal { get; set; }

    [Inject]
    public StartGameplaySignal startGameplaySignal { get; set; }

    [Inject]
    public ColorConfigProvider colorConfigProvider { get; set; }

    [Inject]
    public ShowHideLogoSignal showHideLogoSignal { get; set; }

    [Inject]
    public WindowFactory windowFactory { get; set; }

    [Inject]
    public SoundService soundService { get; set; }

    [Inject]
    public CurrentGameplayInfo currentGameplayInfo { get; set; }

    public override void OnRegister()
    {
        gameplayWonCompleteSignal.AddListener(OnGameplayWon);
        startGameplaySignal.AddListener(OnStartGameplay);
    }

    protected override void OnClick()
    {
        soundService.PlayCameraShutter();
        StartCoroutine(Share());
        analyticsService.ReportEvent(AnalyticsConstants.Event.SHARE_CLICKED);
    }

    void OnStartGameplay()
    {
        currentGameplayInfo.bLevelFinished = false;
        view.SetColorAndHide(colorConfigProvider.GetForegroundColor());
    }

    void OnGameplayWon()
    {
        currentGameplayInfo.bLevelFinished = true;
        view.InvertColorAndShow(colorConfigProvider.GetForegroundOnColor());
    }

    IEnumerator Share()
    {
        showHideLogoSignal.Dispatch(true);

        // Alpha is set to 0 at once, not tweened, so the button is already invisible when the
        // capture is requested.
        view.HideInstantly();
        ShareService.CaptureScreenshot();

        // The one-frame wait keeps the logo shown and the button hidden for the frame in which the
        // capture was requested.
        yield return null;

        //Show loader
        var loader = windowFactory.CreateLoader(3);
        loader.Show();
        ShareService.ShareScreenshot();
        view.Show();

        showHideLogoSignal.Dispatch(false);
    }

    public override void OnRemove()
    {
        gameplayWonCompleteSignal.RemoveListener(OnGameplayWon);
        startGameplaySignal.RemoveListener(OnStartGameplay);
    }
}
