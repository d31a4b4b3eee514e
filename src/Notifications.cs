/*
 * Schedules local notifications through the UTNotifications manager when notificationsBool is
 * true, and toggles and syncs that setting with its UI toggle.
 */
using UnityEngine;


public class Notifications : MonoBehaviour {

	public Homebase homebase;
	public UIManager uiManager;
	public Rovers rovers;

	public bool notificationsBool;


	public void InitializeUTNotifications () {
		UTNotifications.Manager.Instance.Initialize (false, 0, false);
	}

	public void NewPushNotificationScheduled () {

		if (notificationsBool == true) {
			// Fires when idle power runs out; maxIdleTime is cut to whole seconds.
			UTNotifications.Manager.Instance.ScheduleNotification ((int)homebase.maxIdleTime, "Idle Planet Miner", "Your mines are out of power", 2);
			// 5184000 seconds is 60 days.
			UTNotifications.Manager.Instance.ScheduleNotification (5184000, "Idle Planet Miner", "There's precious ore to be mined!", 4);
			// Only the first roversUnlocked rovers are checked, and only scanning ones get a
			// notification at their remaining scan time.
			for (int i = 0; i < rovers.roversUnlocked; i++) {
				if (rovers.roverScanningBool [i] == true) {
					UTNotifications.Manager.Instance.ScheduleNotification ((int)rovers.roverScanTimeLeft [i].TotalSeconds, "Idle Planet Miner", "One of your rovers has made a discovery!", 3);
				}
			}
		}
	}

	public void CancelNotifications () {
		UTNotifications.Manager.Instance.CancelAllNotifications ();
	}

	public void NotificationsOnOff () {
		if (notificationsBool == false) {
			notificationsBool = true;  
		} else {
			notificationsBool = false; 
		}
	}

	public void GameStartCheckNotificationsEnabled () {
		if (notificationsBool == true) {
			// Makes the UI toggle show the stored setting at game start.
			uiManager.notificationsToggle.isOn = true;
			notificationsBool = true;
		} else {
			uiManager.notificationsToggle.isOn = false;
			notificationsBool = false;
		}
	}
}
