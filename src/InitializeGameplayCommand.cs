/*
 * Sets up gameplay for a ready map: it builds the model, activates fetched remote config, clears
 * the won flag, sets the level's colors and reports the start. If the Gameplay scene isn't active
 * it loads it, adding GameplayUI when ui is true. Otherwise it dispatches StartGameplaySignal.
 */
using strange.extensions.command.impl;

using UnityEngine;
using System;

public class InitializeGameplayCommand : Command
{
    [Inject]
    public GameplayWrapper gameplayWrapper { get; set; }
    [Inject]
    public MapModel mapModel { get; set; }
    [Inject]
    public bool ui { get; set; }

    [Inject]
    public CurrentGameplayInfo currentGameplayInfo { get; set; }
    [Inject]
    public TryShowAdSignal tryShowInterstitialSignal { get; set; }
    [Inject]
    public BI.Analytics.IAnalyticsService analyticsService { get; set; }
    [Inject]
    public ColorConfigProvider colorConfigProvider { get; set; }
    [Inject]
    public StartGameplaySignal startGameplaySignal { get; set; }

    public override void Execute()
    {
        gameplayWrapper.InitializeGameplay(mapModel);

        VELREVEL.Backend.RemoteConfig.ActivateFetched();

        currentGameplayInfo.won = false;

        // currentLevelID returns the special id while a special level is active.
        colorConfigProvider.Initialize(currentGameplayInfo.currentLevelID); //set correct colors for this level's difficulty

        //ANALYTICS REPORTING
        analyticsService.ReportEvent(AnalyticsConstants.Event.GAMEPLAY_STARTED, AnalyticsConstants.Parameter.CURRENT_LEVEL_ID, currentGameplayInfo.currentLevelID);

        // Matches the scene name exactly. On this branch StartGameplaySignal is not dispatched
        // here.
        if (UnityEngine.SceneManagement.SceneManager.GetActiveScene().name != "Gameplay")
        {
            BI.Scenes.SceneController.LoadScene("Gameplay", UnityEngine.SceneManagement.LoadSceneMode.Single);
            if (ui)
            {
                BI.Scenes.SceneController.LoadScene("GameplayUI", UnityEngine.SceneManagement.LoadSceneMode.Additive);
            }
        }
        else
        {
            startGameplaySignal.Dispatch();
        }
    }
}
