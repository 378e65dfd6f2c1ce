using BI.Strange;

/// <summary>
/// Slides the bottom panel button in when the menu opens and out when it closes.
/// </summary>
public class BottomPanelAnimatedButtonMediator : BIMediator<BottomPanelAnimatedButtonView>
{
    [Inject]
    public ShowHideMenuSignal menuSignal { get; set; }

    public override void OnRegister()
    {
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
}
