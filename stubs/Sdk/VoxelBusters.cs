// Stand-in for the VoxelBusters Native Plugins (device services): local notifications kept in the
// device's list, readable by the host (emptied for a new device), and a share sheet that opens and
// closes, answering its callback with a closed result.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityStandIn;

namespace VoxelBusters.NativePlugins
{
    public enum eNotificationRepeatInterval { NONE }
    public enum eShareResult { CLOSED }

    public class CrossPlatformNotification
    {
        public string AlertBody { get; set; }
        public DateTime FireDate { get; set; }
        public eNotificationRepeatInterval RepeatInterval { get; set; }
        public AndroidSpecificProperties AndroidProperties { get; set; }
        public class AndroidSpecificProperties
        {
            public string ContentTitle { get; set; }
            public int BadgeCount { get; set; }
        }
    }

    public class NotificationService
    {
        /// <summary>The device's scheduled notifications, delivered (fire date past) or pending.</summary>
        public readonly List<CrossPlatformNotification> Scheduled = new List<CrossPlatformNotification>();
        internal NotificationService() => Engine.NewDevice += Scheduled.Clear;
        public string ScheduleLocalNotification(CrossPlatformNotification notification) { Scheduled.Add(notification); return Guid.NewGuid().ToString(); }
        /// <summary>Removes the delivered ones from the notification bar.</summary>
        public void ClearNotifications() => Scheduled.RemoveAll(n => n.FireDate <= DateTime.Now);
        public void CancelAllLocalNotification() => Scheduled.RemoveAll(n => n.FireDate > DateTime.Now);
    }

    public class ShareSheet
    {
        public string Text { get; set; }
        public string URL { get; set; }
        public Texture2D Image { get; private set; }
        public void AttachImage(Texture2D texture) => Image = texture;
    }

    public delegate void SharingCompletion(eShareResult result);

    public class Sharing
    {
        public void ShowView(ShareSheet sheet, SharingCompletion onCompletion) => Engine.NextFrame(() => onCompletion?.Invoke(eShareResult.CLOSED));
    }

    public class UI { public void SetPopoverPointAtLastTouchPosition() { } }

    public static class NPBinding
    {
        public static NotificationService NotificationService { get; } = new NotificationService();
        public static Sharing Sharing { get; } = new Sharing();
        public static UI UI { get; } = new UI();
    }
}
