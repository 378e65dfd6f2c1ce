/*
 * Keeps a level-number view in step with the current gameplay info and the color config.
 * OnRegister subscribes to the info's Changed event and to the win-complete and start-gameplay
 * signals, then sets the initial color and text. A win inverts the color, and a new gameplay
 * restores the background's bottom color. OnRemove drops the same three handlers.
 */
using BI.Strange;
using UnityEngine;

public class InvertedLevelNumberMediator : BIMediator<InvertedLevelNumberView>
{
    [Inject]
    public CurrentGameplayInfo currentGameplayInfo { get; set; }

    [Inject]
    public ColorConfigProvider colorConfigProvider { get; set; }

    [Inject]
    public GameplayWonCompleteSignal gameplayWonCompleteSignal { get; set; }
    [Inject]
    public StartGameplaySignal startGameplaySignal { get; set; }

    public override void OnRegister()
    {
        currentGameplayInfo.Changed += OnChange;
        gameplayWonCompleteSignal.AddListener(InvertColor);
        startGameplaySignal.AddListener(SetColor);
        view.SetColor(colorConfigProvider.GetBackgroundColors().bottomColor, 0f, true);
        // Called once directly so the view shows the current level at once, without waiting for
        // the first Changed event.
        OnChange();
    }

    void InvertColor()
    {
        // Special levels fade the number out (alpha 0), others show it (alpha 1).
        view.InvertColor(colorConfigProvider.GetForegroundOnColor(), currentGameplayInfo.special ? 0f : 1f);
    }

    void SetColor()
    {
        view.SetColor(colorConfigProvider.GetBackgroundColors().bottomColor, 0f, false);
    }

    void OnChange()
    {
        view.SetText(currentGameplayInfo.currentLevelID);
    }

    public override void OnRemove()
    {
        // Each removal pairs with a subscription in OnRegister, so the view stops being driven
        // once the mediator is removed.
        currentGameplayInfo.Changed -= OnChange;
        gameplayWonCompleteSignal.RemoveListener(InvertColor);
        startGameplaySignal.RemoveListener(SetColor);
    }
}
