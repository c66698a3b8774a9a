/*
 * Schedules local Android notifications through LocalNotificationAndroidBridge when the app is
 * paused or quits, and cancels them when it resumes. scheduleNotifications builds a daily reminder
 * and, depending on saved game state, a lives reminder and a free-spin reminder. It sorts them by
 * time and sends each with its ReminderType value as identifier. Clearing cancels those
 * identifiers one by one on short delays through coroutines, then cancels everything after one
 * second.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LocalNotificationsManager : MonoBehaviour
{
    private void Awake()
    {

    }

    private void registerNotification()
    {

    }

    void OnApplicationPause(bool isPaused)
    {
        if (isPaused)
        {
            scheduleNotifications();
        }
        else
        {
            clearExistingNotifications();
        }
    }

    void OnApplicationQuit()
    {
        scheduleNotifications();
    }

    private void scheduleNotifications()
    {
        // Defaults to now so that, with full lives, an overdue spin reminder lands one hour from
        // now; spinReminder is always overwritten before it is used.
        DateTime livesReminder = System.DateTime.Now;
        DateTime spinReminder = System.DateTime.MinValue;

        List<NotificationReminder> reminders = new List<NotificationReminder>();

        reminders.Add(new NotificationReminder(System.DateTime.Now.AddHours(24), ReminderType.DailyReminder));

        GameStateSaver.current.calculateLives();

        if (GameStateSaver.current.savedProperties.lives != 5)
        {
            TimeSpan timeSinceLastLifeLost = DateTime.Now - GameStateSaver.current.savedProperties.fifthLifeLost;
            // Lives refill every 30 minutes counted from fifthLifeLost, and the reminder is set
            // for when all 5 are back. Example: 3 lives and 40 minutes elapsed give 30-10=20
            // minutes to the next life plus (5-3-1)*30=30, so the reminder is 50 minutes from now.
            double minutesToNextLife = 30 - (timeSinceLastLifeLost.TotalMinutes % 30);

            livesReminder = System.DateTime.Now.AddMinutes(minutesToNextLife).AddMinutes((5 - GameStateSaver.current.savedProperties.lives - 1) * 30);
            reminders.Add(new NotificationReminder(livesReminder, ReminderType.LivesReminder));
        }

        if (!GameStateSaver.current.savedProperties.spinTheWheelLocked)
        {
            double minutesInADay = 1440;
            TimeSpan timeWithNoFreeMegaSpin = System.DateTime.Now - GameStateSaver.current.savedProperties.lastSuperSpinDate;

            // A spin that is already due is scheduled one hour after the lives reminder; otherwise
            // the time left in the current 1440-minute cycle is used, so 600 minutes elapsed gives
            // 840.
            if (timeWithNoFreeMegaSpin.TotalDays >= 1)
            {
                spinReminder = livesReminder.AddHours(1);
            }
            else
            {
                double minutesToNextFreeMegaSpin = minutesInADay - (timeWithNoFreeMegaSpin.TotalMinutes % minutesInADay);
                spinReminder = DateTime.Now.AddMinutes(minutesToNextFreeMegaSpin);
            }
            reminders.Add(new NotificationReminder(spinReminder, ReminderType.SpinsReminder));
        }

        reminders.Sort((NotificationReminder first, NotificationReminder second) => { return first.reminderTime.CompareTo(second.reminderTime); });
        
        for (int i = 0; i < reminders.Count; i++)
        {
            string reminder = string.Empty;    
            switch (reminders[i].reminderType)
            {
                case ReminderType.LivesReminder:
                    reminder = LocalisationController.getStringForCurrentLanguage(NotificationKeys.Notification_LivesReminder.ToString());
                    break;
                case ReminderType.SpinsReminder:
                    reminder = LocalisationController.getStringForCurrentLanguage(NotificationKeys.Notification_SpinsReminder.ToString());
                    break;
                case ReminderType.DailyReminder:
                    reminder = LocalisationController.getStringForCurrentLanguage(NotificationKeys.Notification_DailyReminder.ToString());
                    break;
            }

            // The identifier is the enum value (0 lives, 1 spins, 2 daily), matching the
            // identifiers that clearExistingNotifications cancels.
            scheduleNotification(reminder, reminders[i].reminderTime, i + 1, (int)reminders[i].reminderType);
        }
    }

    private void clearExistingNotifications()
    {
        Debug.Log("Clearing alarms");

        for (int i = 0; i < Enum.GetNames(typeof(ReminderType)).Length; i++)
        {
            StartCoroutine(lateCancelNotification(i));
        }

        StartCoroutine(lateCancelAllNotifications()); 
    }

    private IEnumerator lateCancelNotification(int i)
    {
        // Identifiers 0, 1 and 2 are cancelled 0, 0.1 and 0.2 seconds after the call.
        yield return new WaitForSeconds(i*0.1f);
        LocalNotificationAndroidBridge.CancelNotification(i);
    }

    private IEnumerator lateCancelAllNotifications()
    {
        yield return new WaitForSeconds(1f);
        LocalNotificationAndroidBridge.CancelAllNotifications();
    }

    private void scheduleNotification(string alertBody, DateTime scheduleTime, int badgeNumber, int identifier)
    {
        // The delay from now is passed in seconds, truncated to a whole number.
        LocalNotificationAndroidBridge.SendNotification(identifier, (long)(scheduleTime - System.DateTime.Now).TotalSeconds, "Clover Charms", alertBody, new Color32(103, 103, 103, 255), true, true, true, "app_icon", LocalNotificationAndroidBridge.NotificationExecuteMode.Inexact);
    }

    /// <summary>
    /// Pairs a fire time with its kind so reminders can be sorted and given their localised text.
    /// </summary>
    public class NotificationReminder
    {
        public DateTime reminderTime;
        public ReminderType reminderType;

        public NotificationReminder(DateTime reminderTime, ReminderType reminderType)
        {
            this.reminderTime = reminderTime;
            this.reminderType = reminderType;
        }
    }

    public enum ReminderType
    {
        LivesReminder,
        SpinsReminder,
        DailyReminder
    }
}
