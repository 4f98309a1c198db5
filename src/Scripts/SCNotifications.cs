/*
 * Schedules local notifications through EasyMobile and remembers their IDs in queuedNotifications,
 * so ClearNotification cancels only IDs scheduled through this instance and ignores unknown ones.
 */
using EasyMobile;
using SCDataTypes;
using System;
using System.Collections.Generic;
using UnityEngine;

public class SCNotifications
{
    public string ScheduleLocalNotification(string title,string body, DateTime when)
    {
        NotificationContent content = PrepareNotificationContent(title, body);

        // The returned ID is the handle ClearNotification needs later.
        var notificationID = Notifications.ScheduleLocalNotification(when, content);
        queuedNotifications.Add(notificationID);

        return notificationID;
    }

    private NotificationContent PrepareNotificationContent(string title, string body)
    {
        // Subtitle is always empty; only title and body vary.
        return new NotificationContent
        {
            title = title,
            subtitle = "",
            body = body
        };
    }

    internal void ClearNotification(string id)
    {
        if (queuedNotifications.Contains(id))
        {
            Notifications.CancelPendingLocalNotification(id);
            queuedNotifications.Remove(id);
        }
    }

    public List<string> queuedNotifications = new List<string>();
}
