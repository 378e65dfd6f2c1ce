/*
 * Builds one GameplayModel per InitializeGameplay call and turns its UnityAction callbacks into
 * injected signals: OnMoveCompleted becomes MoveCompletedSignal and OnGameplayWon becomes
 * GameplayModelWonSignal. InitializeGameplay must run before HandlePlayerInput or mapModel is
 * used.
 */
using UnityEngine;
using UnityEngine.Events;


/// <summary>
/// Creates a GameplayModel and wraps its exposes its data and methods
/// </summary>
public class GameplayWrapper
{
    [Inject]
    public GameplayModelWonSignal gameplayWonSignal { get; set; }
    [Inject]
    public MoveCompletedSignal moveCompletedSignal { get; set; }
    public GameplayModel gameplayModel { get; private set; }

    /// <summary>
    /// Each call replaces gameplayModel. Its handlers are added after Initialize, which raises no
    /// events.
    /// </summary>
    public void InitializeGameplay(MapModel mapModel)
    {
        gameplayModel = new GameplayModel(mapModel);
        gameplayModel.Initialize();

        gameplayModel.OnGameplayWon += OnGameplayWon;
        gameplayModel.OnMoveCompleted += OnMoveCompleted;
    }

    public void HandlePlayerInput(int id)
    {
        gameplayModel.HandlePlayerInput(id);
    }

    private void OnMoveCompleted(MoveCompletedData moveCompletedData)
    {
        moveCompletedSignal.Dispatch(moveCompletedData);
    }

    private void OnGameplayWon()
    {
        gameplayWonSignal.Dispatch();
    }


    #region accessors for the view

    public MapModel mapModel
    {
        get
        {
            return gameplayModel.mapModel;
        }
    }

    #endregion

}
