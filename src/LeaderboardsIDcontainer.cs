/*
 * This holds the leaderboard ID that scores are reported to, and it is a mutable static field.
 */
using UnityEngine;

public static class LeaderboardsIDcontainer
{
    public static string LEADERBOARD_ID = "YOUR_LEADERBOARD_ID";
}
