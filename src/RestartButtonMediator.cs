using UnityEngine;

/// <summary>
/// Loads the current level again. Like the other UI buttons it locks when a level starts loading
/// and unlocks when the map load animation completes.
/// </summary>
public class RestartButtonMediator : ButtonMediator<RestartButton>
{
    [Inject]
    public LevelOrientationSignal levelOrientationSignal { get; set; }

    [Inject]
    public MapViewLoadAnimationCompleteSignal mapViewLoadAnimationCompleteSignal { get; set; }

    [Inject]
    public TouchPositionContainer touchPositionContainer { get; set; }

    public override void OnRegister()
    {
        levelOrientationSignal.AddListener(Lock);
        mapViewLoadAnimationCompleteSignal.AddListener(Unlock);
    }

    public override void OnRemove()
    {
        levelOrientationSignal.RemoveListener(Lock);
        mapViewLoadAnimationCompleteSignal.RemoveListener(Unlock);
    }

    private void Lock()
    {
        view.button.interactable = false;
    }

    private void Unlock()
    {
        view.button.interactable = true;
    }

    protected override void OnClick()
    {
        // currentLevelID is left untouched (assigning it would leave a special level), so the same
        // level loads again, its start circle growing from this button.
        touchPositionContainer.lastTouchPosition = Camera.main.ScreenToWorldPoint(view.transform.position);
        levelOrientationSignal.Dispatch();
    }
}
