/*
 * Image button whose color fades through DOTween and whose transform animates on press and
 * release. InvertColorAndHide turns off both interactability and raycasts. Both pointer handlers
 * check interactable, so a hidden button plays no press animation.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class MenuButtonView : ButtonView, IPointerDownHandler, IPointerUpHandler
{
    public bool on;

    [SerializeField]
    public Image image;

    public void SetColorAndShow(Color color, bool instantenous = false)
    {
        // Turns raycasts back on, since InvertColorAndHide turns them off.
        image.raycastTarget = true;
        if (instantenous)
        {
            image.color = color;
        }
        else
        {
            image.DOColor(color, AnimationConstants.TRANSITION_DURATION);
        }
    }

    public void InvertColorAndHide(Color color)
    {
        // Color is a struct, so c is a copy, and zeroing its alpha makes the tween fade to the
        // given hue while fully transparent.
        var c = color;
        c.a = 0;
        button.interactable = false;
        image.raycastTarget = false;
        image.DOColor(c, AnimationConstants.INVERT_DURATION);
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        if (button.interactable)
        {
            // Passing true completes any running tween, so a quick press starts from its final
            // scale and rotation instead of stacking tweens.
            transform.DOKill(true);
            transform.DOScale(1.5f * Vector3.one, 0.05f);
        }
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        if (button.interactable)
        {
            transform.DOKill(true);
            // Resets the rotation before the 0.2 s turn to -90 degrees about z, which runs
            // together with the scale back to 1.
            transform.localRotation = Quaternion.identity;
            transform.DOScale(Vector3.one, 0.2f);
            transform.DOLocalRotate(-90 * Vector3.forward, 0.2f);
        }
    }
}
