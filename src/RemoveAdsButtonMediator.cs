/// <summary>
/// Starts the "no ads" purchase; the button is hidden once the save has noAds.
/// </summary>
public class RemoveAdsButtonMediator : ButtonMediator<RemoveAdsButton>
{
    [Inject]
    public PurchaseService purchaseService { get; set; }

    [Inject]
    public IPlayerSave playerSave { get; set; }

    [Inject]
    public OnPlayerSaveChangeSignal onPlayerSaveChangeSignal { get; set; }

    public override void OnRegister()
    {
        // Setting noAds (a purchase here or a save merged from another device) changes the save.
        onPlayerSaveChangeSignal.AddListener(Refresh);
        Refresh();
    }

    public override void OnRemove()
    {
        onPlayerSaveChangeSignal.RemoveListener(Refresh);
    }

    protected override void OnClick()
    {
        purchaseService.BuyNoAds();
    }

    private void Refresh()
    {
        view.gameObject.SetActive(!playerSave.noAds);
    }
}
