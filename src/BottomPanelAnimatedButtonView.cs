/*
 * Animates a bottom-panel button between an off-screen start point and its laid-out spot. Show
 * slides it in, fades its image up and scales it to full size, while Hide does the reverse and
 * disables input first. Pointer presses add a quick pop and spin, but only while the button is
 * interactable.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class BottomPanelAnimatedButtonView : strange.extensions.mediation.impl.View, IPointerDownHandler, IPointerUpHandler
{
    private Vector3 targetPosition;
    [SerializeField]
    private Transform startingPositionTransform;
    [SerializeField]
    private Image image;
    private Vector3 startingPosition;
    [SerializeField]
    private Button mButton;
    [SerializeField]
    private bool lockInteractable;
    [SerializeField]
    private float showDelay;
    [SerializeField]
    private float hideDelay;
    private Transform transform;

    public Button button
    {
        get
        {
            return mButton;
        }
    }

    protected override void Awake()
    {
        base.Awake();

        // Both positions are captured here, so the scene layout at load defines the resting spot
        // and the hidden spot.
        transform = GetComponent<Transform>();
        targetPosition = transform.localPosition;
        startingPosition = startingPositionTransform.localPosition;
    }

    public void Show()
    {
        // With lockInteractable set, Show leaves interactability as it was, though the image still
        // takes raycasts.
        if (!lockInteractable)
        {
            mButton.interactable = true;
        }
        image.raycastTarget = true;

        // Running tweens are killed first so a half-finished Hide does not fight this animation,
        // and the position is then snapped to the start point.
        transform.DOKill();
        image.DOKill();
        transform.localPosition = startingPosition;
        transform.DOLocalMove(targetPosition, AnimationConstants.MENU_SHOW_DURATION).SetEase(Ease.OutBack).SetDelay(showDelay);
        image.DOFade(1, AnimationConstants.MENU_SHOW_DURATION).SetEase(Ease.OutBack).SetDelay(showDelay);
        transform.DOScale(1, AnimationConstants.MENU_SHOW_DURATION).SetEase(Ease.OutBack).SetDelay(showDelay);
    }

    public void Hide()
    {
        // Input is cut before the tweens start, so the button cannot be clicked while it leaves.
        mButton.interactable = false;
        image.raycastTarget = false;


        transform.DOKill();
        image.DOKill();
        transform.localPosition = targetPosition;
        transform.DOLocalMove(startingPosition, AnimationConstants.MENU_HIDE_DURATION).SetEase(Ease.InBack).SetDelay(hideDelay);
        image.DOFade(0, AnimationConstants.MENU_HIDE_DURATION).SetEase(Ease.InBack).SetDelay(hideDelay);
        transform.DOScale(0, AnimationConstants.MENU_HIDE_DURATION).SetEase(Ease.InBack).SetDelay(hideDelay);
    }

    public void OnPointerDown(PointerEventData eventData)
    {
        if (button.interactable)
        {
            // Passing true completes any running tween on the transform, so an unfinished show or
            // hide jumps to its end before the 1.25x press pop.
            transform.DOKill(true);
            transform.DOScale(1.25f * Vector3.one, 0.05f);
        }
    }

    public void OnPointerUp(PointerEventData eventData)
    {
        if (button.interactable)
        {
            transform.DOKill(true);
            transform.localRotation = Quaternion.identity;
            transform.DOScale(Vector3.one, 0.35f);
            transform.DORotate(360 * Vector3.forward, 0.35f, RotateMode.LocalAxisAdd);
        }
    }
}
