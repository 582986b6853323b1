// Stand-in for the Android notifications plug-in (Assets.SimpleAndroidNotifications' NotificationManager and
// NotificationIcon): not the plug-in. Scheduled reminders are kept in a list by id and printed; no device shows them.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Assets.SimpleAndroidNotifications
{
    public enum NotificationIcon { Bell, Clock, Event, Heart, Message, Star }

    public static class NotificationManager
    {
        static int nextId = 1;
        /// <summary>The reminders scheduled and not cancelled, by id.</summary>
        public static readonly Dictionary<int, (TimeSpan delay, string title, string message)> Scheduled = new Dictionary<int, (TimeSpan, string, string)>();

        public static int SendWithAppIcon(TimeSpan delay, string title, string message, Color smallIconColor, NotificationIcon smallIcon = NotificationIcon.Bell)
        {
            int id = nextId++;
            Scheduled[id] = (delay, title, message);
            Debug.Log("[notification] in " + delay + ": " + message);
            return id;
        }

        public static void Cancel(int id) => Scheduled.Remove(id);
    }
}
