/// <summary>
/// Class used for managing notifications.
/// </summary>
public static class NotificationsUtils {
	/// <summary>
	/// Assembles a numeric Notification ID from a level ID and the notification time in minutes.
	/// </summary>
	/// <param name="levelID">The level's ID.</param>
	/// <param name="notificationTime">The time at which the notification is triggered, in minutes.</param>
	/// <returns></returns>
	public static int AssembleNotificationID(int levelID, int notificationTime) {
		// The level goes in the thousands and above, negated, and the time in minutes fills the
		// last three digits. Level 5 at minute 30 gives -4970. The time must stay within 0 to 999,
		// or it spills into the level part.
		return (-levelID * 1000) + notificationTime;
	}

	/// <summary>
	/// Returns the level ID from a Notification ID (as assembled by the AssembleNotificationID method).
	/// </summary>
	/// <param name="notificationID">The notification ID (as assembled by AssembleNotificationID).</param>
	/// <returns></returns>
	public static int GetLevelIdFromNotificationID(int notificationID) {
		// Flooring rounds toward negative infinity, so -4970 / 1000.0 = -4.97 becomes -5, and
		// negating it gives level 5.
		return (int)System.Math.Floor(notificationID / 1000.0) * -1;
	}

	/// <summary>
	/// Retruns the notification time from a Notification ID (as assembled by the AssembleNotificationID method).
	/// </summary>
	/// <param name="notificationID">The notification ID (as assembled by AssembleNotificationID).</param>
	/// <returns></returns>
	public static int GetNotificationTimeFromNotificationID(int notificationID) {
		// Removes the level part and leaves the minutes: -4970 - (-5000) = 30.
		return notificationID - ((int)System.Math.Floor(notificationID / 1000.0) * 1000);
	}
}
