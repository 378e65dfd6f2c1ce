// Stand-in for UTNotifications (local notifications): keeps and prints the scheduled list; the
// host clicks a scheduled notification with Manager.Click(id).
using System;
using System.Collections.Generic;
using UnityEngine;

namespace UTNotifications
{
    public class ReceivedNotification
    {
        public int id;
        public string title;
    }

    public class Manager
    {
        private static Manager instance;
        private readonly List<ReceivedNotification> list = new List<ReceivedNotification>();

        public static Manager Instance => instance ?? (instance = new Manager());

        public event Action<ReceivedNotification> OnNotificationClicked;

        public IReadOnlyList<ReceivedNotification> scheduled => list;

        public void Initialize(bool willHandleReceivedNotifications, int startId, bool incrementalId)
        {
            Debug.Log("[UTNotifications] initialized");
        }

        public void ScheduleNotification(DateTime triggerDateTime, string title, string text, int id, IDictionary<string, string> userData, string notificationProfile)
        {
            list.RemoveAll(n => n.id == id);
            list.Add(new ReceivedNotification { id = id, title = title });
            Debug.Log("[UTNotifications] scheduled " + id + " at " + triggerDateTime + (notificationProfile != null ? " (" + notificationProfile + ")" : "")
                + ": " + title + " / " + text + "; scheduled ids: " + string.Join(", ", list.ConvertAll(n => n.id.ToString())));
        }

        // Nothing is ever shown on a screen here, so there is nothing to hide.
        public void HideAllNotifications()
        {
        }

        public void CancelAllNotifications()
        {
            list.Clear();
            Debug.Log("[UTNotifications] all notifications cancelled");
        }

        // The player taps a scheduled notification: it leaves the list and the click is reported.
        public static void Click(int id)
        {
            var n = Instance.list.Find(x => x.id == id);
            if (n == null)
            {
                Debug.Log("[UTNotifications] no scheduled notification " + id);
                return;
            }
            instance.list.Remove(n);
            Debug.Log("[UTNotifications] clicked " + id);
            instance.OnNotificationClicked?.Invoke(n);
        }

        internal static void Reset()
        {
            instance = null;
        }
    }
}
