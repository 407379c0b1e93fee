// Stand-in for the device's local notification service: keeps the scheduled list, numbers the
// notifications and prints each one it schedules.
using System.Collections.Generic;
using UnityEngine;

namespace SA.Common.Pattern
{
	public static class Singleton<T> where T : new()
	{
		public static readonly T Instance = new T ();
	}
}

public class UM_NotificationController
{
	public readonly List<string> Scheduled = new List<string> ();
	int lastId;

	public void CancelAllLocalNotifications () => Scheduled.Clear ();

	public int ScheduleLocalNotification (string title, string message, int seconds)
	{
		string line = "notification " + ++lastId + " in " + seconds + " s: " + title + ": " + message;
		Scheduled.Add (line);
		Debug.Log (line);
		return lastId;
	}
}
