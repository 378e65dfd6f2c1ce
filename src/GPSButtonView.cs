/*
 * A button view whose on flag chooses which of two sprites its image displays.
 */
using UnityEngine;
using UnityEngine.UI;

public class GPSButtonView : ButtonView
{
    [SerializeField]
    private Image image;
    [SerializeField]
    private Sprite onSprite;
    [SerializeField]
    private Sprite offSprite;

    bool mON;

    public bool on
    {
        get
        {
            return mON;
        }

        // The setter swaps the sprite immediately, and setting the same value again simply
        // reassigns the same sprite.
        set
        {
            mON = value;
            if (value)
            {
                image.sprite = onSprite;
            }
            else
            {
                image.sprite = offSprite;
            }
        }
    }
}
