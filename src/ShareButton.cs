/*
 * Share button view that fades and tints its image between a hidden, non-clickable state and a
 * shown, clickable one. While interactable it plays a press animation: it scales up on pointer
 * down, then scales back with a full spin on release.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class ShareButton : ButtonView, IPointerDownHandler, IPointerUpHandler
{
    [SerializeField]
    Image image;

    public void InvertColorAndShow(Color color)
    {
        button.interactable = true;
        image.raycastTarget = true;
        image.DOColor(color, AnimationConstants.INVERT_DURATION);
    }

    public void HideInstantly()
    {
        Color targetColor = image.color;
        targetColor.a = 0;
        image.color = targetColor;
    }

    public void Show()
    {
        image.DOFade(1, AnimationConstants.SCREENSHOT_TRANSIT_DURATION);
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        if (button.interactable)
        {
            // DOKill(true) completes running tweens first, so a new press starts from the finished
            // scale and rotation, not from the middle of a tween.
            transform.DOKill(true);
            transform.DOScale(Vector3.one * 1.25f, 0.05f);
        }
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        if (button.interactable)
        {
            transform.DOKill(true);
            // Resetting rotation before adding 360 degrees makes the spin end upright.
            transform.localRotation = Quaternion.identity;
            transform.DOScale(Vector3.one, 0.35f);
            transform.DORotate(360.0f * Vector3.forward, 0.35f, RotateMode.LocalAxisAdd);
        }
    }

    public void SetColorAndHide(Color color)
    {
        Color targetColor = color;
        // Tints to the new color at zero alpha, so a later Show fades it in with that color.
        targetColor.a = 0.0f;

        button.interactable = false;
        image.raycastTarget = false;
        image.DOColor(targetColor, AnimationConstants.TRANSITION_DURATION);
    }
}
