using UnityEngine;
using UnityEngine.UI;
using VELREVEL.Audio;

/// <summary>
/// Toggle for one sound channel (master, effects or music); the sprite shows whether it is on.
/// </summary>
public class SoundButtonView : ButtonView
{
    public SoundToggleMode mode;

    [SerializeField]
    private Image image;
    [SerializeField]
    private Sprite onSprite;
    [SerializeField]
    private Sprite offSprite;

    public void SetOn(bool on)
    {
        image.sprite = on ? onSprite : offSprite;
    }
}
