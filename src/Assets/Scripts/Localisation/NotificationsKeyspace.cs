/*
 * Closes LocalisationKeyspace over NotificationKeys, adding no members of its own.
 */
using UnityEngine;

public class NotificationsKeyspace : LocalisationKeyspace<NotificationKeys> { }
