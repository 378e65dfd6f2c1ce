/*
 * Wraps Play Games calls; sign-in results come out through two events, and the leaderboard is
 * shown only after sign-in succeeds.
 */
using System;
using PlayGames;
using UnityEngine.Events;

namespace BI.Social
{
    /// <summary>
    /// Play Games sign-in, leaderboards and scores.
    /// </summary>
    public class SocialService
    {
        public event UnityAction OnAuthenticateSuccess;
        public event UnityAction OnAuthenticateError;

        public void Authenticate()
        {
            SignIn(null);
        }

        public void SignOutPlayGames()
        {
            PlayGamesPlatform.SignOut();
        }

        public void ShowLeaderboardUI()
        {
            SignIn(PlayGamesPlatform.ShowLeaderboardUI);
        }

        public void ReportScore(int score, string leaderboardId)
        {
            // Reported without a sign-in check and without a result callback.
            PlayGamesPlatform.ReportScore(score, leaderboardId, null);
        }

        private void SignIn(Action then)
        {
            // On success the event is raised before the follow-up action, so listeners run first;
            // on failure the action is dropped and only the error event is raised.
            PlayGamesPlatform.Authenticate(ok =>
            {
                if (ok)
                {
                    if (OnAuthenticateSuccess != null)
                    {
                        OnAuthenticateSuccess();
                    }
                    if (then != null)
                    {
                        then();
                    }
                }
                else if (OnAuthenticateError != null)
                {
                    OnAuthenticateError();
                }
            });
        }
    }
}
