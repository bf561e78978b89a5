/*
 * Schedules local notifications while the app is in the background and cancels them when it
 * returns. OnApplicationPause drives both paths. Pausing calls ScheduleNotifications, which reads
 * the love, hunger and clean timers to choose one care reminder, then adds four comeback
 * reminders, all through CreateNotification. Resuming clears both delivered and pending
 * notifications.
 */
using System;
using UnityEngine;
using VoxelBusters.NativePlugins;

public class NotificationController : MonoBehaviour
{

    private int[] hoursToAskForComeback = new int[] { 23, 48, 120, 168 };// Number of notifications to ask to come back | EJ: 23 = (1day later)
    private Google2u.Game.rowIds forgotID = Google2u.Game.rowIds.Notification_Forgot;
    /// <summary>
    /// One of these texts is picked at random per notification; Random.Range with ints excludes the
    /// upper bound, so every index can be chosen.
    /// </summary>
    private Google2u.Game.rowIds[] attentionID = {Google2u.Game.rowIds.Notification_Attention_0, Google2u.Game.rowIds.Notification_Attention_1, Google2u.Game.rowIds.Notification_Attention_2,
        Google2u.Game.rowIds.Notification_Attention_3, Google2u.Game.rowIds.Notification_Attention_4};
    private Google2u.Game.rowIds[] comebackID = { Google2u.Game.rowIds.Notification_Comeback_0, Google2u.Game.rowIds.Notification_Comeback_1, Google2u.Game.rowIds.Notification_Comeback_2,
        Google2u.Game.rowIds.Notification_Comeback_3, Google2u.Game.rowIds.Notification_Comeback_4};
    /// <summary>
    /// Create a new Notification for that specific date and time returntime. 
    /// </summary>
    /// <param name="returnTime"> 'Timestamp' of when you want the message to be delivery.... </param>
    /// <param name="message"> You can include a custom message for the notification, if the message is empty or null, it will use a random notification string. </param>
    public static void  CreateNotification(DateTime returnTime, string message = null, int notificationID = -1)
    {
        // A stored NOTIFLOCK of 1 suppresses every notification.
        if (PlayerPrefs.HasKey("NOTIFLOCK") && PlayerPrefs.GetInt("NOTIFLOCK") == 1)
        {
            return;
        }
        // Times already past are dropped unless notificationID is -2; every call here passes 0.
        if (System.DateTime.Now > returnTime && notificationID != -2) return;
        CrossPlatformNotification notification = new CrossPlatformNotification();
        // GetRandomNotificationMessage returns one fixed string, so the fallback text is always
        // the same.
        if (message == string.Empty || message == null)
        {
            message = GetRandomNotificationMessage();
        }
        CrossPlatformNotification.AndroidSpecificProperties specAndroid = new CrossPlatformNotification.AndroidSpecificProperties();
        specAndroid.ContentTitle = "Axolichi!";
        specAndroid.BadgeCount = 0;
        notification.AndroidProperties = specAndroid;
        notification.AlertBody = message;
        notification.FireDate = returnTime;
        notification.RepeatInterval = eNotificationRepeatInterval.NONE;
        NPBinding.NotificationService.ScheduleLocalNotification(notification);
        Debug.Log("DateSchedules: " + returnTime);
    }

    /// <summary>
    ///  Pausing de app calls the method to schedule all new notifactions...
    /// </summary>
    /// <param name="isPaused"></param>
    void OnApplicationPause(bool isPaused)
    {
        if (isPaused)
        {
            ScheduleNotifications();
        }
        else
        {
            // Resuming removes everything scheduled at pause, so reminders only exist while the
            // app is away.
            CancelNotifications();
        }
    }

    /// <summary>
    /// Evaluate states of timers in order to choose which type of notification will be delivered at which time... 
    /// </summary>
    private void ScheduleNotifications()
    {
        // Each value is the seconds left: LoveTimer.totalTimeWithCooldown minus the seconds since
        // that timer's stored date. All three use the love total.
        int loveTimeUntilCD = LoveTimer.totalTimeWithCooldown - (int)(UnbiasedTime.Instance.Now() - DateEvents.GetDate(LoveTimer.timerString)).TotalSeconds;
        int hungerTimeUntilCD = LoveTimer.totalTimeWithCooldown - (int)(UnbiasedTime.Instance.Now() - DateEvents.GetDate(HungerTimer.timerString)).TotalSeconds;
        int cleanTimeUntilCD = LoveTimer.totalTimeWithCooldown - (int)(UnbiasedTime.Instance.Now() - DateEvents.GetDate(CleanTimer.timerString)).TotalSeconds;
        int emergencyTime = Mathf.Min(loveTimeUntilCD, Mathf.Min(hungerTimeUntilCD, cleanTimeUntilCD));
        // Trace with a total of 3600: elapsed times of 4000, 1000 and 2000 seconds leave -400,
        // 2600 and 1600. The minimum is below zero, so the forgot message fires in 5 minutes. If
        // all three were positive, an attention message would be set for the largest, 2600 seconds
        // from now.
        if (emergencyTime <= 0)
        {
            CreateNotification(DateTime.Now.AddSeconds(300), LanguageWizard.GetGameText(forgotID),0);
        }
        else
        {
            int delay = Mathf.Max(loveTimeUntilCD, Mathf.Max(hungerTimeUntilCD, cleanTimeUntilCD));
            CreateNotification(DateTime.Now.AddSeconds(delay), LanguageWizard.GetGameText(attentionID[UnityEngine.Random.Range(0, attentionID.Length)]),0);
        }

        // Comeback reminders are added on top of the care reminder, one per entry in
        // hoursToAskForComeback.
        for (int i = 0; i < hoursToAskForComeback.Length; i++)
        {
            CreateNotification(DateTime.Now.AddHours(hoursToAskForComeback[i]), LanguageWizard.GetGameText(comebackID[UnityEngine.Random.Range(0, comebackID.Length)]),0);
        }
    }

    /// <summary>
    /// Cancels notifications 
    /// </summary>
    public static void CancelNotifications()
    {
        NPBinding.NotificationService.ClearNotifications(); //Clear from the notification bar
        NPBinding.NotificationService.CancelAllLocalNotification(); //Cancel all pending notifications;
    }

    /// <summary>
    /// Returns a random string to deliver with a notification
    /// </summary>
    /// <returns></returns>
    public static string GetRandomNotificationMessage()
    {
        return "Oh no your axolotl is hungry :(!";
    }



}
