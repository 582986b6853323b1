/*
 * Holds the settings for one local Android notification: its id, the delay before it shows, its
 * texts, its icons, and whether it uses sound, vibration and light.
 */
using System;
using UnityEngine;

namespace Assets.SimpleAndroidNotifications
{
    public class NotificationParams
    {
        public int Id;
        public TimeSpan Delay;
        public string Title;
        public string Message;
        public string Ticker;
        public NotificationIcon SmallIcon;
        public Color SmallIconColor;
        public string LargeIcon;
        /// <summary>
        /// All three alerts are on unless the caller turns them off.
        /// </summary>
        public bool Sound = true;
        public bool Vibrate = true;
        public bool Light = true;
    }
}
