/*
 * Drives a logo view from two signals. The win-complete signal recolors the logo with the config's
 * foreground-on color, and the show-hide signal's bool picks between Show and Hide.
 */
using BI.Strange;

public class LogoMediator : BIMediator<LogoView>
{
    [Inject]
    public GameplayWonCompleteSignal gameplayWonCompleteSignal { get; set; }

    [Inject]
    public ShowHideLogoSignal showHideLogoSignal { get; set; }

    [Inject]
    public ColorConfigProvider colorConfigProvider { get; set; }

    public override void OnRegister()
    {
        gameplayWonCompleteSignal.AddListener(ChangeColor);
        showHideLogoSignal.AddListener(ShowHide);
        // Applies the color once at registration so the logo is colored before any win happens.
        ChangeColor();
    }

    void ShowHide(bool show)
    {
        if (show)
        {
            view.Show();
        }
        else
        {
            view.Hide();
        }
    }

    void ChangeColor()
    {
        view.ChangeColor(colorConfigProvider.GetForegroundOnColor());
    }

    public override void OnRemove()
    {
        gameplayWonCompleteSignal.RemoveListener(ChangeColor);
        showHideLogoSignal.RemoveListener(ShowHide);
    }
}
