// Stand-in for the phone's local notifications: it keeps and prints the scheduled list.
using System.Collections.Generic;
using UnityEngine;

public static class Notification
{
	public static readonly List<(int id, double seconds, string message)> scheduled = new List<(int, double, string)>();

	public static void RegisterLocalNotification(int id, double seconds, string message)
	{
		scheduled.Add((id, seconds, message));
		Debug.Log("[notice " + id + " in " + seconds + " s] " + message);
	}

	public static void ResetAllLocalNotifications() => scheduled.Clear();
}
