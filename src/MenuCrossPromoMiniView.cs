/*
 * Slides a cross-promo image in from an anchor point and back out. Start records the laid-out
 * position as the target, then parks the image at the anchor. Show slides the image in, then gives
 * it a scale pop. Hide plays only while visible.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class MenuCrossPromoMiniView : ButtonView
{
    [SerializeField]
    Transform startingPositionTransform;

    Image image;
    /// <summary>
    /// Shadows the inherited transform property and is filled in Awake, so every use in this class
    /// reads this field.
    /// </summary>
    Transform transform;

    Vector3 startingPosition;
    Vector3 targetPosition;

    bool visible;

    protected override void Awake()
    {
        base.Awake();
        image = GetComponent<Image>();
        transform = GetComponent<Transform>();
    }

    protected override void Start()
    {
        base.Start();
        // Start runs after Awake, so the transform field is already set here.
        startingPosition = startingPositionTransform.localPosition;
        targetPosition = transform.localPosition;
        transform.localPosition = startingPosition;
    }

    public void Show(Sprite sprite)
    {
        transform.DOKill();
        image.sprite = sprite;
        visible = true;
        transform.localPosition = startingPosition;
        // Setting the position first restarts the slide from the anchor, even if a Hide was
        // halfway through.
        transform.DOLocalMove(targetPosition, AnimationConstants.MENU_SHOW_DURATION).SetEase(Ease.OutBack).SetDelay(0.5f);
        // For example, with a move duration of d, the slide ends at 0.5+d. The pop starts at 0.8+d
        // and lasts 0.12 s, so it ends at 0.92+d, exactly when the 0.21 s settle back to scale 1
        // starts.
        transform.DOScale(1.165f, 0.12f).SetDelay(0.8f + AnimationConstants.MENU_SHOW_DURATION);
        transform.DOScale(1.0f, 0.21f).SetDelay(0.92f + AnimationConstants.MENU_SHOW_DURATION).SetEase(Ease.OutBack);
    }

    public void Hide()
    {
        if (visible)
        {
            transform.DOKill();
            // Snaps to the target before sliding back, so the slide always starts from the shown
            // position.
            transform.localPosition = targetPosition;
            transform.DOLocalMove(startingPosition, AnimationConstants.MENU_HIDE_DURATION).SetEase(Ease.InBack);
        }
        visible = false;
    }
}
