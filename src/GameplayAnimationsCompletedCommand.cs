using strange.extensions.command.impl;

/// <summary>
/// Runs whenever the animation queue drains. The first time it finds the model won, it records
/// the win and tells the UI, so the win reaction follows the last move's animations.
/// </summary>
public class GameplayAnimationsCompletedCommand : Command
{
    [Inject]
    public GameplayWrapper gameplayWrapper { get; set; }

    [Inject]
    public CurrentGameplayInfo currentGameplayInfo { get; set; }

    [Inject]
    public IPlayerSave playerSave { get; set; }

    [Inject]
    public BI.Analytics.IAnalyticsService analyticsService { get; set; }

    [Inject]
    public BI.Social.SocialService socialService { get; set; }

    [Inject]
    public GameplayWonCompleteSignal gameplayWonCompleteSignal { get; set; }

    public override void Execute()
    {
        if (currentGameplayInfo.won || !gameplayWrapper.gameplayModel.CheckVictoryConditions())
        {
            return;
        }

        currentGameplayInfo.won = true;

        // A special level's id is outside the level sequence, so it never moves the maximum.
        if (!currentGameplayInfo.special && playerSave.maxLevelID <= currentGameplayInfo.currentLevelID)
        {
            playerSave.maxLevelID = currentGameplayInfo.currentLevelID + 1;
            socialService.ReportScore(playerSave.maxLevelID, LeaderboardsIDcontainer.LEADERBOARD_ID);
        }

        analyticsService.ReportEvent(AnalyticsConstants.Event.GAMEPLAY_FINISHED, AnalyticsConstants.Parameter.CURRENT_LEVEL_ID, currentGameplayInfo.currentLevelID);

        gameplayWonCompleteSignal.Dispatch();
    }
}
