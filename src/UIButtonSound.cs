/// <summary>
/// A button view whose mediator plays the SoundService button click on each press.
/// </summary>
public class UIButtonSound : ButtonView
{

}

public class UIButtonSoundMediator : ButtonMediator<UIButtonSound>
{
    [Inject]
    public SoundService soundService { get; set; }

    protected override void OnClick()
    {
        soundService.PlayButtonClick();
    }
}
