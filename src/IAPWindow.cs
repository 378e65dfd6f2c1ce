/// <summary>
/// Offers the "no ads" purchase (its RemoveAdsButton); origin tells analytics what opened it.
/// </summary>
public class IAPWindow : TweenWindow
{
    public string origin;
}
