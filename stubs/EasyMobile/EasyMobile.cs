// Stand-in for the EasyMobile plugin (runtime set-up, local notifications, rewarded ads): nothing is shown on a device
// here; scheduled notifications are recorded in Notifications.Pending and printed; no ad is ever available.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace EasyMobile
{
    public static class RuntimeManager
    {
        static bool initialized;
        public static bool IsInitialized() => initialized;
        public static void Init() { initialized = true; Debug.Log("EasyMobile: initialized"); }
    }

    public class NotificationContent
    {
        public string title;
        public string subtitle;
        public string body;
    }

    public static class Notifications
    {
        public static readonly Dictionary<string, (DateTime when, NotificationContent content)> Pending = new Dictionary<string, (DateTime, NotificationContent)>();
        static int nextId;

        public static string ScheduleLocalNotification(DateTime fireDate, NotificationContent content)
        {
            string id = "notification-" + (++nextId);
            Pending[id] = (fireDate, content);
            Debug.Log("Notification " + id + " scheduled for " + fireDate + ": " + content.title + " - " + content.body);
            return id;
        }

        public static void CancelPendingLocalNotification(string id)
        {
            Pending.Remove(id);
            Debug.Log("Notification " + id + " cancelled");
        }
    }

    public enum RewardedAdNetwork { None }

    public class AdPlacement
    {
        public static readonly AdPlacement Default = new AdPlacement();
    }

    public static class Advertising
    {
        /// <summary>
        /// Neither event is ever raised in this stub, whereas the plugin raises one of them when a
        /// shown rewarded ad finishes or is skipped.
        /// </summary>
        public static event Action<RewardedAdNetwork, AdPlacement> RewardedAdCompleted;
        public static event Action<RewardedAdNetwork, AdPlacement> RewardedAdSkipped;

        public static bool IsRewardedAdReady() => false;
        public static void ShowRewardedAd() => Debug.Log("Advertising: no rewarded ad available");
    }
}
