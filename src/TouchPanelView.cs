/*
 * Reports pointer presses on an image as world positions through the Touched callback. It also
 * fades that image to show menu cover, a screenshot flash and color changes. The enabled property
 * only toggles raycast targeting, so turning it off stops presses reaching OnPointerDown. Cover,
 * Uncover and the screenshot flash kill running tweens on the image first, so a new fade replaces
 * the previous one.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Events;
using UnityEngine.UI;
using DG.Tweening;
using strange.extensions.mediation.impl;

public class TouchPanelView : View, IPointerDownHandler
{
    public UnityAction<Vector2> Touched;

    [SerializeField]
    Image image;
    [SerializeField]
    float menuOpenedAlpha;
    [SerializeField]
    float screenshotAlpha;

    bool mCovered;

    public bool enabled
    {
        get
        {
            return image.raycastTarget;
        }
        set
        {
            image.raycastTarget = value;
        }
    }

    public bool covered
    {
        get
        {
            return mCovered;
        }
        set
        {
            // Stored before fading, so the getter reflects the new state at once; setting the same
            // value again restarts the fade.
            mCovered = value;

            if (value)
            {
                Cover();
            }
            else
            {
                Uncover();
            }
        }
    }

    public void SetColor(Color color)
    {
        var temp = color;
        // Keeps the current alpha so a tint does not undo the cover or screenshot fade.
        temp.a = image.color.a;

        image.DOColor(temp, AnimationConstants.TRANSITION_DURATION).SetEase(Ease.InCubic);
    }

    public void SimulateScreenshot()
    {
        image.DOKill();
        var color = Color.white;
        color.a = screenshotAlpha;

        // Snaps to white at screenshotAlpha, then fades to fully transparent, giving a flash.
        image.color = color;
        image.DOFade(0.0f, AnimationConstants.SCREENSHOT_TRANSIT_DURATION).SetEase(Ease.InFlash);
    }

    void Cover()
    {
        image.DOKill();

        image.DOFade(menuOpenedAlpha, AnimationConstants.MENU_SHOW_DURATION).SetEase(Ease.OutCubic);
    }

    void Uncover()
    {
        image.DOKill();

        image.DOFade(0.0f, AnimationConstants.MENU_HIDE_DURATION).SetEase(Ease.InCubic);
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        if (Touched != null)
        {
            // Uses the position where the press began, converted by the main camera.
            Touched(Camera.main.ScreenToWorldPoint(eventData.pressPosition));
        }
    }
}
