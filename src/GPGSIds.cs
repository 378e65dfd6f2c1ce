/*
 * Holds a single constant leaderboard identifier string in a static class.
 */
using UnityEngine;

public static class GPGSIds
{
	public const string leaderboard__infinity_loop_energy = "YOUR_LEADERBOARD_ID";
}
