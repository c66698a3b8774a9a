// Keys of the localisation file for the local notifications' texts.
public enum NotificationKeys { Notification_LivesReminder, Notification_SpinsReminder, Notification_DailyReminder }
