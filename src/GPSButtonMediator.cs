/*
 * Mediates a toggle for automatic social sign-in. Each click flips the view, authenticates or
 * signs out through the social service, and stores the choice in the player save. The view is
 * refreshed from that saved flag on register and on each save-change signal. An authentication
 * error handler is attached on the first click, shows an error window and detaches itself, and
 * OnRemove detaches it too.
 */
using BI.Social;
using UnityEngine.EventSystems;

public class GPSButtonMediator : ButtonMediator<GPSButtonView>, IPointerClickHandler
{
    [Inject]
    public SocialService socialService { get; set; }

    [Inject]
    public IPlayerSave progressSave { get; set; }

    [Inject]
    public WindowFactory windowFactory { get; set; }

    [Inject]
    public OnPlayerSaveChangeSignal onPlayerSaveChangeSignal { get; set; }

    /// <summary>
    /// Tracks whether OnAuthenticateError is subscribed, so it is added once and removed only when
    /// present.
    /// </summary>
    bool attached;

    protected override void OnClick()
    {
        if (!attached)
        {
            socialService.OnAuthenticateError += OnAuthenticateError;
            attached = true;
        }
        view.on = !view.on;
        OnValueChange(view.on);
    }

    void OnAuthenticateError()
    {
        var error = windowFactory.CreateErrorWindow();
        error.Show();


        if (attached)
        {
            socialService.OnAuthenticateError -= OnAuthenticateError;
            attached = false;
        }
    }

    public override void OnRegister()
    {
        Refresh();
        onPlayerSaveChangeSignal.AddListener(Refresh);
    }

    public override void OnRemove()
    {
        if (attached)
        {
            socialService.OnAuthenticateError -= OnAuthenticateError;
            attached = false;
        }
        onPlayerSaveChangeSignal.RemoveListener(Refresh);
    }

    void OnValueChange(bool value)
    {
        if (value)
        {
            socialService.Authenticate();
        }
        else
        {
            socialService.SignOutPlayGames();
        }

        // Saved whatever the outcome of authentication, so Refresh shows the user's choice rather
        // than the sign-in result.
        progressSave.autoAuthenticateSocial = value;
    }

    void Refresh()
    {
        view.on = progressSave.autoAuthenticateSocial;
    }
}
