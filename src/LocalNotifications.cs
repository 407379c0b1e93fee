/*
 * On start, cancels all pending local notifications and schedules one with Title and Message. It
 * fires after 120 seconds in debug builds, or after FireTimeInDays days otherwise.
 */
using UnityEngine;


public class LocalNotifications : MonoBehaviour {

	public string Title = string.Empty;
	public string Message = string.Empty;

	public int FireTimeInDays = 1;

	void Start() {
		int fireTime;
		if(Debug.isDebugBuild) {
			fireTime = 2 * 60;
		} else {
			// The delay is in seconds, so a FireTimeInDays of 1 gives 86400.
			fireTime = 3600 * 24 * FireTimeInDays;
		}

		SA.Common.Pattern.Singleton<UM_NotificationController>.Instance.CancelAllLocalNotifications ();

		SA.Common.Pattern.Singleton<UM_NotificationController>.Instance.ScheduleLocalNotification(Title, Message, fireTime);

	}
}
