// Stand-in for the Simple Android Notifications plug-in: no phone here. It keeps the pending notifications and
// prints each one as it is scheduled. Compiled into the game's assembly, where the plug-in sits in Unity
// (NotificationParams is in src/Assets/SimpleAndroidNotifications/MyNotification.cs).
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Assets.SimpleAndroidNotifications
{
    public enum NotificationIcon { Bell, Heart }

    public static class NotificationManager
    {
        public static readonly List<NotificationParams> Pending = new List<NotificationParams>();

        public static void Send(TimeSpan delay, string title, string message, Color smallIconColor, NotificationIcon smallIcon) =>
            SendCustom(new NotificationParams { Delay = delay, Title = title, Message = message, SmallIcon = smallIcon, SmallIconColor = smallIconColor });

        public static void SendWithAppIcon(TimeSpan delay, string title, string message, Color smallIconColor, NotificationIcon smallIcon) =>
            Send(delay, title, message, smallIconColor, smallIcon);

        public static void SendCustom(NotificationParams notification)
        {
            Pending.Add(notification);
            Debug.Log("[notification] in " + notification.Delay + ": " + notification.Title + ": " + notification.Message);
        }

        public static void CancelAll()
        {
            Pending.Clear();
            Debug.Log("[notification] all cancelled");
        }
    }
}
