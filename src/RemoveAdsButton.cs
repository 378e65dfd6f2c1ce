/// <summary>
/// Buys "no ads"; it sits in the menu and in the IAP window.
/// </summary>
public class RemoveAdsButton : ButtonView
{
}
