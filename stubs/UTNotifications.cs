// Plain stand-in for the UTNotifications local-notification API as called by src/ (not the
// SDK): scheduled notifications are kept in memory and logged, nothing is shown.
using System.Collections.Generic;

namespace UTNotifications
{
    public sealed record ScheduledNotification(int TriggerInSeconds, string Title, string Text, int Id);

    public class Manager
    {
        private static Manager instance;
        private readonly List<ScheduledNotification> scheduled = new List<ScheduledNotification>();

        public static Manager Instance
        {
            get { return instance ?? (instance = new Manager()); }
        }

        /// <summary>Notifications scheduled since the last CancelAllNotifications, in order.</summary>
        public IReadOnlyList<ScheduledNotification> Scheduled
        {
            get { return scheduled.AsReadOnly(); }
        }

        public bool Initialize(bool willHandleReceivedNotifications, int startId, bool incrementalId)
        {
            return true;
        }

        public void ScheduleNotification(int triggerInSeconds, string title, string text, int id)
        {
            scheduled.Add(new ScheduledNotification(triggerInSeconds, title, text, id));
            UnityEngine.Debug.Log("Notification " + id + " scheduled in " + triggerInSeconds + " s: " + title + ": " + text);
        }

        public void CancelAllNotifications()
        {
            scheduled.Clear();
            UnityEngine.Debug.Log("All notifications cancelled");
        }
    }
}
