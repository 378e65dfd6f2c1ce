/*
 * When the load-save button is clicked, the saved progress is applied in one of two ways depending
 * on whether the current level is finished, and then the window is hidden.
 */
using UnityEngine;

public class LoadPlayerSaveButtonMediator : ButtonMediator<LoadPlayerSaveButton>
{

    [Inject]
    public LevelOrientationBeginSignal levelOrientationBeginSignal { get; set; }

    [Inject]
    public CurrentGameplayInfo currentGameplayInfo { get; set; }

    [Inject]
    public IPlayerSave playerSave { get; set; }

    [Inject]
    public LevelOrientationSignal levelOrientationSignal { get; set; }


    protected override void OnClick()
    {
        if (!currentGameplayInfo.bLevelFinished)
        {

            // Mid-level: jump to the saved max level, then dispatch the begin signal before the
            // orientation signal.
            currentGameplayInfo.currentLevelID = playerSave.maxLevelID;            
            levelOrientationBeginSignal.Dispatch();
            levelOrientationSignal.Dispatch();
        }
        else
        {
            // Finished level: store one below the max, e.g. 12 gives 11.
            currentGameplayInfo.SetCloudSaveMaxLevel(playerSave.maxLevelID - 1);
        }
        view.Close();
    }
}
