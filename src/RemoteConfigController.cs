/*
 * Asks the backend remote config to fetch again every ten minutes of real time.
 */
using UnityEngine;

public class RemoteConfigController : MonoBehaviour {
	public const float FETCH_DELAY = 600; // 10 minutes in seconds

	/// <summary>
	/// Starting at minus the delay means any positive startup time passes the check on the first
	/// Update.
	/// </summary>
	private float fetchTimestamp = -FETCH_DELAY;

	private void Update() {
		if (Time.realtimeSinceStartup - fetchTimestamp > FETCH_DELAY) {
			fetchTimestamp = Time.realtimeSinceStartup;
			VELREVEL.Backend.RemoteConfig.Fetch();
		}
	}

}
