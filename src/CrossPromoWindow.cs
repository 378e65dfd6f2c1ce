using UnityEngine;
using UnityEngine.UI;
using VELREVEL.Backend;

/// <summary>
/// Full cross-promo: the promo image, and a button that opens the promoted app.
/// </summary>
public class CrossPromoWindow : TweenWindow
{
    [SerializeField]
    private Image image;
    [SerializeField]
    private CrossPromoBtnView button;

    public void Initialize(RemoteSingleCrossPromoData data)
    {
        image.sprite = data.sprite;
        button.data = data;
    }
}
