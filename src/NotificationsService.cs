using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UTNotifications;
using BI.Analytics;
using VELREVEL.Backend;
using VELREVEL.Localization;

/// <summary>
/// Schedules special-level reminders through UTNotifications. It cancels everything and reschedules
/// on each start and each focus gain.
/// </summary>
public class NotificationsService : MonoBehaviour
{
	[SerializeField]
	private NotificationParameters parameters;
	/// <summary>
	/// The list order follows the special-levels dictionary enumeration and decides which level
	/// each reminder uses.
	/// </summary>
	private List<SchedulableNotificationLevel> schedulableLevels;
	private DateTime lastTimeScheduled;
	/// <summary>
	/// Set only by a notification click. It keeps the callbacks-check signal from firing when the
	/// app was opened from a notification.
	/// </summary>
	private bool notificationClicked;

	private UTNotifications.Manager notificationsManager;


	/// <summary>
	/// Com scheduled levels + seu estado de notificação clicada
	/// </summary>
	private class SchedulableNotificationLevel
	{
		public LevelObject level;
		public bool scheduled;

		public SchedulableNotificationLevel(LevelObject level)
		{
			this.level = level;
			this.scheduled = false;
		}
	}

	[Inject]
	public IPlayerSave playerSave { get; set; }

	[Inject]
	public LevelContainer levelContainer { get; set; }

	[Inject]
	public LevelOrientationSignal levelOrientationSignal { get; set; }

	[Inject]
	public CurrentGameplayInfo currentGameplayInfo { get; set; }

	[Inject]
	public NotificationCallbacksCheckCompletedSignal callbacksCheckCompletedSignal { get; set; }

	[Inject]
	public IAnalyticsService mainAnalyticsService { get; set; }

	public void Initialize()
	{
		// Remote values must be loaded before the notificationsEnabled check below. Later remote
		// changes affect the next scheduling pass, not ones already queued.
		RefreshParameters();
		RemoteConfig.OnChange += RefreshParameters;

		InitializeFramework();

		// The clear and the schedule coroutines both wait two frames. The clear is started first
		// so its cancel calls come before the new schedules.
		StartCoroutine(ClearNotifications());
		if (parameters.notificationsEnabled)
		{
			StartCoroutine(ScheduleAllNotificationsCoroutine());
		}
	}

	private void RefreshParameters()
	{
		parameters.notificationsEnabled = RemoteConfig.GetBool("notificationsEnabled", parameters.notificationsEnabled);
		parameters.sound = RemoteConfig.GetBool("notificationsSound", parameters.sound);

		parameters.dynamicSchedule = RemoteConfig.GetBool("notificationsDynamicSchedule", parameters.dynamicSchedule);
		parameters.hourMin = RemoteConfig.GetInt("notificationsHourMin", parameters.hourMin);
		parameters.hourMax = RemoteConfig.GetInt("notificationsHourMax", parameters.hourMax);

		parameters.halfNotificationsEnabled = RemoteConfig.GetBool("halfNotificationsEnabled", parameters.halfNotificationsEnabled);
		parameters.halfNotificationsCount = RemoteConfig.GetInt("halfNotificationsCount", parameters.halfNotificationsCount);
		parameters.halfNotificationsHourDelay = RemoteConfig.GetInt("halfNotificationsHourDelay", parameters.halfNotificationsHourDelay);
		parameters.halfNotificationsHourMin = RemoteConfig.GetInt("halfNotificationsHourMin", parameters.halfNotificationsHourMin);
		parameters.halfNotificationsHourMax = RemoteConfig.GetInt("halfNotificationsHourMax", parameters.halfNotificationsHourMax);
	}

	private void OnApplicationFocus(bool focus)
	{
		if (focus && parameters.notificationsEnabled)
		{
			StartCoroutine(ClearNotifications());
			StartCoroutine(ScheduleAllNotificationsCoroutine());
		}
	}

	private IEnumerator ScheduleAllNotificationsCoroutine()
	{
		// Two-frame delay, matching ClearNotifications.
		yield return 0;
		yield return 0;
		ScheduleAllNotifications();
	}

	/// <summary>
	/// Constrói o dicionário de níveis scheduláveis e retorna true em caso de sucesso
	/// </summary>
	private bool RebuildNotificationLevelsDictionary()
	{
		if (levelContainer != null && levelContainer.specialLevels != null)
		{
			// Constrói a lista a partir dos níveis especiais, apenas na primeira vez,
			if (schedulableLevels == null)
			{
				schedulableLevels = new List<SchedulableNotificationLevel>();
				foreach (KeyValuePair<int, LevelObject> level in levelContainer.specialLevels)
				{
					schedulableLevels.Add(new SchedulableNotificationLevel(level.Value));
				}
			}

			// A cada vez, avaliar os parâmetros persistentes para indicar se devem ser marcados como agendados.
			foreach (SchedulableNotificationLevel schedulableLevel in schedulableLevels)
			{
				// Notificação já foi clicada, devemos marcá-la como agendada para ela nunca ser utilizada.
				if (playerSave.GetNotificationClicked(schedulableLevel.level.id))
				{
					schedulableLevel.scheduled = true;
				}
				else
				{
					schedulableLevel.scheduled = false;
				}
			}
			return true;
		}

		Debug.LogError("[BI.NotificationsService] LevelContainer or special levels are somehow null, not rescheduling");
		return false;
	}

	private IEnumerator ClearNotifications()
	{
		yield return 0;
		yield return 0;
		notificationsManager.HideAllNotifications();
		notificationsManager.CancelAllNotifications();
	}

	private void ScheduleAllNotifications()
	{
		// O modelo de notificações é simples, porém inflexível, o plugin também tem suporet limitado. Então nós respeitamos o agendamento do plugin.
		// Ele tem um problema onde cancelar notificações deixa os ids temporariamente ocupados. Por isso re-agendamos as mesmas notificações no próx. dia.

		if (!RebuildNotificationLevelsDictionary())
		{
			// With no container, nothing is scheduled, but the notifications cleared earlier stay
			// cancelled.
			return;
		}

		if (parameters.halfNotificationsEnabled)
		{
			// The half-day reminder claims a level first, so when enabled it takes the first free
			// one and standard reminders start from the next.
			ScheduleHalfDayNotifications();
		}

		ScheduleStandardDayNotifications();
	}

	/// <summary>
	/// Returns the first unclaimed level in list order and claims it. Returns null once all are
	/// claimed or clicked.
	/// </summary>
	private SchedulableNotificationLevel GetAndMarkSchedulableLevel()
	{
		foreach (SchedulableNotificationLevel schedulableLevel in schedulableLevels)
		{
			if (schedulableLevel.scheduled == false)
			{
				schedulableLevel.scheduled = true;
				return schedulableLevel;
			}
		}
		return null;
	}

	private void ScheduleHalfDayNotifications()
	{
		// The saved counter caps the half-day reminders. Nothing here resets it.
		if (playerSave.halfNotificationScheduledCount < parameters.halfNotificationsCount)
		{
			// Example: delay 4 at 10:00 gives 14:00. It is scheduled only if 14 falls within
			// [halfNotificationsHourMin, halfNotificationsHourMax).
			DateTime time = DateTime.Now.AddHours(parameters.halfNotificationsHourDelay);

			if (time.Hour < parameters.halfNotificationsHourMax && time.Hour >= parameters.halfNotificationsHourMin)
			{
				SchedulableNotificationLevel schedulableLevel = GetAndMarkSchedulableLevel();
				if (schedulableLevel == null)
				{
					return; // Dica: workaround para todas as notificações já agendadas
				}

				string title = LocalizationService.GetLocalization(schedulableLevel.level.notificationTitle);
				string text = LocalizationService.GetLocalization(schedulableLevel.level.notificationText);

				// Incrementamos o número de notificações agendadas, o qual só deve ser limpo no início do próximo mês, e não limpo em alteração de hora do dispositivo.
				// Isso resolve o problema do jogador, no mesmo momento de abertura, alterar a hora do dispositivo para que notificações sejam re-agendadas.
				// Na medida em que incrementamos a contagem de notificações agendadas, não validamos spam no jogo.
				if (CheckQuickerScheduleAndMarkLastScheduleForHalfDayNotifications() == false)
				{
					playerSave.halfNotificationScheduledCount++;
				}
				else
				{
					Debug.Log("[BI.NotificationsService] Last schedule shorter than half notification delay time. Not incrementing half notification shown counter");
				}

				// The ID encodes level id and delay hours. OnNotificationClicked decodes both back
				// out.
				int notificationID = NotificationsUtils.AssembleNotificationID(schedulableLevel.level.id, parameters.halfNotificationsHourDelay);
				ScheduleNotification(time, notificationID, title, text);
			}
		}
	}

	/// <summary>
	/// Returns true if the previous call fell on the same calendar day and less than the delay
	/// apart. It always records now as the last call.
	/// </summary>
	private bool CheckQuickerScheduleAndMarkLastScheduleForHalfDayNotifications()
	{
		// On the first call lastTimeScheduled is DateTime.MinValue, so the result is false.
		DateTime now = DateTime.Now;
		if (lastTimeScheduled.Day == now.Day && lastTimeScheduled.Year == now.Year && lastTimeScheduled.Month == now.Month)
		{
			// Only the hour fields are compared, not minutes. For example, 10:59 and 13:00 count
			// as 3 hours apart.
			int hoursBetweenLastTimes = Mathf.Abs(now.Hour - lastTimeScheduled.Hour);
			if (hoursBetweenLastTimes < parameters.halfNotificationsHourDelay)
			{
				lastTimeScheduled = DateTime.Now;
				return true;
			}
		}

		lastTimeScheduled = DateTime.Now;
		return false;
	}

	private void ScheduleStandardDayNotifications()
	{
		// Clicadas também já foram agendadas, precisamos da contagem de clicks.
		// Dica: O plugin remove agendamentos clicados!
		for (int i = playerSave.GetNotificationClickedCount(); i < parameters.notificationDays.Count; i++)
		{
			SchedulableNotificationLevel schedulableLevel = GetAndMarkSchedulableLevel();
			if (schedulableLevel == null)
			{
				return; // Dica: workaround para todas as notificações já agendadas
			}

			string title = LocalizationService.GetLocalization(schedulableLevel.level.notificationTitle);
			string text = LocalizationService.GetLocalization(schedulableLevel.level.notificationText);

			// notificationDays entries are day offsets. For example, 2 becomes 48 hours from now.
			DateTime time = DateTime.Now.AddHours(parameters.notificationDays[i] * 24);

			// Devem ser agendadas dentro da janela de dia os quais contribuem engajamento, caso contrário não contribuem para engajamento e já pode ser agendada para a data de hoje.
			DateTime dynamicallyComputedTime;
			if (parameters.dynamicSchedule == true)
			{
				// The window is [hourMin, hourMax). A time outside it is moved onto the same
				// calendar day with minutes zeroed.
				if (time.Hour >= parameters.hourMin && time.Hour < parameters.hourMax)
				{
					dynamicallyComputedTime = time;
				}
				else
				{
					int hour;
					if (time.Hour < parameters.hourMin)
					{
						// Example with window 9–21: 06:15 becomes 09:00 and 23:30 becomes 21:00.
						hour = parameters.hourMin;
					}
					else if (time.Hour >= parameters.hourMax)
					{
						hour = parameters.hourMax;
					}
					else
					{
						hour = time.Hour;
					}
					dynamicallyComputedTime = new DateTime(time.Year, time.Month, time.Day, hour, 0, 0);
				}
			}
			else
			{
				dynamicallyComputedTime = time;
			}

			// The ID uses the unclamped hour offset, so analytics report the configured day, not
			// the adjusted time.
			int notificationID = NotificationsUtils.AssembleNotificationID(schedulableLevel.level.id, parameters.notificationDays[i] * 24);
			ScheduleNotification(dynamicallyComputedTime, notificationID, title, text);

		}
	}

	private void ScheduleNotification(DateTime date, int id, string title, string text)
	{
		// Passes null when sound is enabled and "muted" otherwise.
		string sound = parameters.sound ? null : "muted";
		notificationsManager.ScheduleNotification(date, title, text, id, null, sound);
		Debug.Log("[BI.NotificationsService] Scheduling notification id: " + id + " at: " + date);
	}

	private void InitializeFramework()
	{
		notificationsManager = UTNotifications.Manager.Instance;
		// The handler is attached before Initialize so clicks reported during initialization reach
		// it.
		notificationsManager.OnNotificationClicked += OnNotificationClicked;
		notificationsManager.Initialize(true, 0, false);
		StartCoroutine(CompleteCallbackCheckCoroutine());
	}

	private IEnumerator CompleteCallbackCheckCoroutine()
	{
		yield return 0;
		yield return 0;
		if (notificationClicked == false)
		{
			// Dispatched two frames after init only if no notification click arrived in that time.
			callbacksCheckCompletedSignal.Dispatch();
		}
	}

	private void OnNotificationClicked(ReceivedNotification notification)
	{
		int id = NotificationsUtils.GetLevelIdFromNotificationID(notification.id);
		int time = NotificationsUtils.GetNotificationTimeFromNotificationID(notification.id);
		// Saving the click keeps this level marked as scheduled on every later rebuild, so it is
		// never reused.
		playerSave.SetNotificationClicked(id);
		currentGameplayInfo.ActivateSpecial(id);
		mainAnalyticsService.ReportEvent(AnalyticsConstants.Event.NOTIFICATION_CLICKED,
			new AnalyticsParameter(AnalyticsConstants.Parameter.NOTIFICATION_LEVEL_ID, id.ToString()),
			new AnalyticsParameter(AnalyticsConstants.Parameter.NOTIFICATION_TIME, time.ToString()));
		levelOrientationSignal.Dispatch();
		notificationClicked = true;
	}

	private void OnDestroy()
	{
		// Unsubscribes from the static event and the manager, which outlives this object, so
		// neither calls into a destroyed object.
		RemoteConfig.OnChange -= RefreshParameters;
		notificationsManager.OnNotificationClicked -= OnNotificationClicked;
	}

}
