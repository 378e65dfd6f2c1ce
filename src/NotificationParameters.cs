/*
 * Inspector asset holding notification settings: on/off, day list, hour window, sound and
 * half-notification options.
 */
using System.Collections.Generic;

using UnityEngine;

[CreateAssetMenu(fileName = "NotificationParameters", menuName = "Example Studio/NotificationParameters")]
public class NotificationParameters : ScriptableObject {
	public bool notificationsEnabled;

	public List<int> notificationDays;

	public bool dynamicSchedule;

	public bool sound;

	/// <summary>
	/// hourMin and hourMax give an hour range; no range check is made here.
	/// </summary>
	public int hourMin;

	public int hourMax;





	/// <summary>
	/// The half-notification fields form a second settings group with its own count, delay and
	/// hours.
	/// </summary>
	public bool halfNotificationsEnabled;

	public int halfNotificationsCount;

	public int halfNotificationsHourDelay;

	public int halfNotificationsHourMin;

	public int halfNotificationsHourMax;

}
