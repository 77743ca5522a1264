/*
 * Schedules local Android notifications through NotificationManager. Awake calls CancelAll before
 * Start schedules two app-icon reminders, so the reminders are set afresh on each launch. The
 * other public methods schedule a notification after a short fixed delay or build a fully custom
 * NotificationParams.
 */
using UnityEngine;
using System;

/*
 * 
 * ScheduleNormal
 * ScheduleFast
 * ScheduleSimple
 * ScheduleCustom
 * CancelAll
 */

namespace Assets.SimpleAndroidNotifications
{
    public class MyNotification : MonoBehaviour
    {

        void Awake()
        {
            CancelAll();
        }

        void Start()
        {
            // Delays are in hours: one reminder comes after 5 hours, another after 41.
            ScheduleNormal(5);
			ScheduleNormal (41);
        }

        public void ScheduleSimple()
        {
            NotificationManager.Send(TimeSpan.FromSeconds(5), "Simple notification", "Customize icon and color", new Color(1, 0.3f, 0.15f), NotificationIcon.Bell);
        }

        /// <summary>
        /// timeInHours goes through TimeSpan.FromHours, so fractions work (0.5 gives 30 minutes);
        /// the body text is picked at random on each call.
        /// </summary>
        public void ScheduleNormal(double timeInHours)
        {
			NotificationManager.SendWithAppIcon(TimeSpan.FromHours(timeInHours), "2018 Parking Car Driving Games", GetTextForNotification()
													, new Color(0, 0.6f, 1), NotificationIcon.Bell);
        }
		string  GetTextForNotification(){
			// Integer Random.Range excludes its upper bound, so rndm runs from 1 to 5 and each of
			// the five texts is equally likely; the default case is never reached.
			int rndm = UnityEngine.Random.Range (1, 6);
			string text = "Great News you selected for Archer worldcup Come to play";
			string text2 = "New challenging levels is waiting for you!";
			string text3 = "We need your help this is very difficult shoot";
			string text4 = "Come hurry your friend is beating your score!!";
			string text5 = "New Levels is waiting come and play";
				switch(rndm){
				case 1:
					return text;
				case 2:
					return text2;
				case 3:
					return text3;
				case 4:
					return text4;
				case 5:
					return text5;
				default:
					return text;
				}

		}
        /// <summary>
        /// The random Id in [0, int.MaxValue) gives each custom notification its own identifier
        /// with high probability.
        /// </summary>
        public void ScheduleCustom()
        {
            // schedule notification manualy
            NotificationParams p = new NotificationParams
            {
                Id = UnityEngine.Random.Range(0, int.MaxValue),
                Delay = TimeSpan.FromSeconds(5),
                Title = "Custom notification",
                Message = "Message",
                Ticker = "Ticker",
                Sound = true,
                Vibrate = true,
                Light = true,
                SmallIcon = NotificationIcon.Heart,
                SmallIconColor = new Color(0, 0.5f, 0),
                LargeIcon = "app_icon"
            };

            // Send notification
            NotificationManager.SendCustom(p);
        }

        public void CancelAll()
        {
            // Cancel scheduled notifications
            NotificationManager.CancelAll();
        }
    }

    /// <summary>
    /// Settings bag passed to NotificationManager.SendCustom. Sound, Vibrate and Light default to
    /// true; the rest take their type defaults (null strings, zero delay).
    /// </summary>
    public class NotificationParams
    {
        public int Id;
        public TimeSpan Delay;         // The delay, after which the notification will be shown. Use it if you need to show notification after some time 
        public string Title;
        public string Message;
        public string Ticker;
        public bool Sound = true;
        public bool Vibrate = true;
        public bool Light = true;
        public NotificationIcon SmallIcon;
        public Color SmallIconColor;
        public string LargeIcon;
    }
}
