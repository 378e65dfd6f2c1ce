using UnityEngine;

/// <summary>
/// Loads the current level again. Its UIButtonView's mediator locks it while a level loads.
/// </summary>
public class RestartButtonMediator : ButtonMediator<RestartButton>
{
    [Inject]
    public LevelOrientationSignal levelOrientationSignal { get; set; }

    [Inject]
    public TouchPositionContainer touchPositionContainer { get; set; }

    protected override void OnClick()
    {
        // currentLevelID is left untouched (assigning it would leave a special level), so the same
        // level loads again, its start circle growing from this button.
        touchPositionContainer.lastTouchPosition = Camera.main.ScreenToWorldPoint(view.transform.position);
        levelOrientationSignal.Dispatch();
    }
}
