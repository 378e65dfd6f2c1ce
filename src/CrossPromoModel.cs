using System.Collections.Generic;
using VELREVEL.Backend;

/// <summary>
/// Answers the cross-promo's availability request and tells the menu mini and the full promo
/// whether the chosen promo may be shown.
/// </summary>
public class CrossPromoModel
{
    [Inject]
    public IPlayerSave playerSave { get; set; }

    public void Initialize()
    {
        // Assigned, not added: there is one answer per request, and a later game replaces the
        // listener of an earlier one.
        LoopEnergyCrossPromo.ShowAvailabilityRequest = OnShowAvailabilityRequest;
    }

    private void OnShowAvailabilityRequest(List<string> bundleIDs)
    {
        // Apps already clicked or already installed are not promoted.
        LoopEnergyCrossPromo.SetAvailable(bundleIDs.FindAll(id => !playerSave.GetCrossPromoClicked(id) && !PackageManagerAsistant.IsAppInstalled(id)));
    }

    public RemoteSingleCrossPromoData data
    {
        get { return LoopEnergyCrossPromo.currentData; }
    }

    /// <summary>
    /// The full promo's images are loaded and it was not clicked since it was chosen.
    /// </summary>
    public bool isReady
    {
        get { return LoopEnergyCrossPromo.isDataReady && !playerSave.GetCrossPromoClicked(data.bundleID); }
    }

    public bool isMiniReady
    {
        get { return isReady && LoopEnergyCrossPromo.isCrossPromoMiniEnabled; }
    }
}
