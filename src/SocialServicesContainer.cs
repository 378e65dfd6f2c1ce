/*
 * Initialize links the injected social service to the player save. It subscribes to authentication
 * success and, if the save allows automatic sign-in, starts authenticating immediately. On
 * success, the player's highest level is reported as the leaderboard score.
 */
using UnityEngine;

public class SocialServicesContainer : MonoBehaviour
{
    [Inject]
    public BI.Social.SocialService socialService {get;set;}

    [Inject]
    public IPlayerSave playerSave {get;set;}

    public void Initialize()
    {
        // Subscribing before calling Authenticate means a success raised during that call is still
        // handled.
        socialService.OnAuthenticateSuccess += OnAuthenticateSuccess;
        
        if (playerSave.autoAuthenticateSocial)
        {
            socialService.Authenticate();
        }
    }

    void OnAuthenticateSuccess()
    {
        // A maximum level of zero is never reported.
        if (playerSave.maxLevelID != 0)
        {
            socialService.ReportScore(playerSave.maxLevelID, LeaderboardsIDcontainer.LEADERBOARD_ID);
        }
    }

    void OnDestroy()
    {
        // Unsubscribing keeps the service from calling back into a destroyed object.
        socialService.OnAuthenticateSuccess -= OnAuthenticateSuccess;
    }
}
