/*
 * Button view that can lock interaction and tint its image. Unlock restores interaction only when
 * lockInteractable is false, so such buttons stay disabled after the first Lock. Both color
 * methods keep the image's current alpha and tween only the color; SetColor can also apply it
 * instantly.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class UIButtonView : ButtonView
{
    [SerializeField]
    Image image;
    [SerializeField]
    bool lockInteractable;

    public bool usesBackgroundColor;

    public void Lock()
    {
        button.interactable = false;
    }

    public void Unlock()
    {
        if (!lockInteractable)
        {
            button.interactable = true;
        }
    }

    public void SetColor(Color color, bool instantenous = false)
    {
        var temp = color;
        temp.a = image.color.a;

        if (instantenous)
        {
            image.color = temp;
        }
        else
        {
            image.DOColor(temp, AnimationConstants.TRANSITION_DURATION);
        }
    }

    public void InvertColor(Color color)
    {
        var temp = color;
        temp.a = image.color.a;

        image.DOColor(temp, AnimationConstants.INVERT_DURATION);
    }
}
