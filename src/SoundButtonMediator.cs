using BI.Analytics;
using VELREVEL.Audio;

/// <summary>
/// Flips the view's channel in the SoundManager, keeps all three flags in the save and reports
/// the change.
/// </summary>
public class SoundButtonMediator : ButtonMediator<SoundButtonView>
{
    [Inject]
    public SoundManager soundManager { get; set; }

    [Inject]
    public IPlayerSave playerSave { get; set; }

    [Inject]
    public IAnalyticsService analyticsService { get; set; }

    public override void OnRegister()
    {
        // The channels are coupled (master off silences both), so every button refreshes on any
        // change.
        soundManager.OnChange += Refresh;
        Refresh();
    }

    public override void OnRemove()
    {
        soundManager.OnChange -= Refresh;
    }

    protected override void OnClick()
    {
        bool value = !soundManager.GetModeValue(view.mode);
        soundManager.SetModeValue(view.mode, value);
        playerSave.soundsEnabled = soundManager.soundsEnabled;
        playerSave.sfxEnabled = soundManager.sfxEnabled;
        playerSave.musicEnabled = soundManager.musicEnabled;
        analyticsService.ReportEvent("soundModeChanged", AnalyticsConstants.Parameter.SOUND_MODE, view.mode + (value ? "On" : "Off"));
        Refresh();
    }

    private void Refresh()
    {
        view.SetOn(soundManager.GetModeValue(view.mode));
    }
}
