/*
 * Decides where the current level's map comes from and forwards it via InitializeGameplaySignal
 * with ui set to true. Custom levels are deserialized at once. Baked and generated levels go
 * through MapGeneratorWrapper and finish in OnMapGenerated, so the command stays retained until
 * then.
 */
using strange.extensions.command.impl;
using UnityEngine;
using System;

/// <summary>
/// Generates the incoming map and dispatches to create the gameplay.
/// </summary>
public class LevelOrientationCommand : Command
{
    [Inject]
    public MapGeneratorWrapper mapGeneratorWrapper { get; set; }
    [Inject]
    public InitializeGameplaySignal initializeGameplaySignal { get; set; }
    [Inject]
    public LevelContainer levelContainer { get; set; }
    [Inject]
    public CurrentGameplayInfo currentGameplayInfo { get; set; }
    [Inject]
    public TryShowAdSignal tryShowAdSignal { get; set; }

    public override void Execute()
    {
        // gamesStarted starts at -1 and grows by one on each currentLevelID assignment. After two
        // assignments it is 1, so non-special starts from then on try an ad.
        if (currentGameplayInfo.gamesStarted > 0 && !currentGameplayInfo.special)
        {
            tryShowAdSignal.Dispatch(false);
        }
        
        //Multiple options:
        if (levelContainer.HasCustomLevel(currentGameplayInfo.currentLevelID))//custom levels e.g. tutorial or editor levels
        {
            MapModel mapModel = MapSerializer.Deserialize(levelContainer.GetCustomLevel(currentGameplayInfo.currentLevelID));
            initializeGameplaySignal.Dispatch(mapModel, true);
        }
        else if (levelContainer.HasBakedLevel(currentGameplayInfo.currentLevelID)) //we have a baked level and can instantiate it
        {
            // Subscribing before GenerateMap means a MapGenerated raised during the call is still
            // caught.
            mapGeneratorWrapper.MapGenerated += OnMapGenerated;
            Tuple<int, int> dataAndParameters = levelContainer.GetBakedLevelDataAndParametersID(currentGameplayInfo.currentLevelID);
            mapGeneratorWrapper.GenerateMap(-1, dataAndParameters.first, dataAndParameters.second);
            // Keeps the command alive until OnMapGenerated calls Release.
            Retain();
        }
        else//we need to generate the level
        {
            mapGeneratorWrapper.MapGenerated += OnMapGenerated;
            mapGeneratorWrapper.GenerateMap(currentGameplayInfo.currentLevelID, -1, 0);
            Retain();
        }
    }

    public void OnMapGenerated(MapModel mapModel, int seed)
    {
        // Unsubscribes so later map generations don't call back into this finished command.
        mapGeneratorWrapper.MapGenerated -= OnMapGenerated;

        initializeGameplaySignal.Dispatch(mapModel, true);
        Release();
    }
}
