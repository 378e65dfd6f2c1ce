using BI.Strange;
using UnityEngine.EventSystems;

/// <summary>
/// A tap on a tile asks the model to turn it. Taps are ignored once the level is won.
/// </summary>
public class TileMediator : BIMediator<TileView>, IPointerClickHandler
{
    [Inject]
    public HandlePlayerInputSignal handlePlayerInputSignal { get; set; }

    [Inject]
    public CurrentGameplayInfo currentGameplayInfo { get; set; }

    [Inject]
    public GameplayWrapper gameplayWrapper { get; set; }

    [Inject]
    public ColorConfigProvider colorConfigProvider { get; set; }

    public override void OnRegister()
    {
        view.SetTheme(currentGameplayInfo.special, colorConfigProvider.GetForegroundColor(), colorConfigProvider.GetForegroundOnColor());
    }

    public void OnPointerClick(PointerEventData eventData)
    {
        // The model is won as soon as the last move is made; the won flag follows its animations.
        if (currentGameplayInfo.won || gameplayWrapper.gameplayModel.CheckVictoryConditions())
        {
            return;
        }

        handlePlayerInputSignal.Dispatch(view.id);
    }
}
