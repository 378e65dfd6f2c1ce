/*
 * Slides a button between a start point and its laid-out spot, using the menu show and hide
 * durations.
 */
using DG.Tweening;
using UnityEngine;

public class FacebookButton : ButtonView
{
    [SerializeField]
    private Transform startingPositionTransform;
    private Transform transform;
    private Vector3 startingPosition;
    private Vector3 targetPosition;

    protected override void Awake()
    {
        base.Awake();
        transform = GetComponent<Transform>();
    }

    protected override void Start()
    {
        base.Start();
        // These are read in Start after the base setup, and the button then stays parked at the
        // start point until Show runs.
        startingPosition = startingPositionTransform.localPosition;
        targetPosition = transform.localPosition;
        transform.localPosition = startingPosition;
    }

    public void Show()
    {
        transform.DOKill();
        transform.localPosition = startingPosition;
        transform.DOLocalMove(targetPosition, AnimationConstants.MENU_SHOW_DURATION).SetEase(Ease.OutBack);
    }

    public void Hide()
    {
        transform.DOKill();
        transform.localPosition = targetPosition;
        transform.DOLocalMove(startingPosition, AnimationConstants.MENU_HIDE_DURATION).SetEase(Ease.InBack);
    }
}
