/*
 * Schedules Android local notifications through a static Java class called with AndroidJavaClass.
 * The short overload sends with a white background and sound, vibration and lights on, in inexact
 * mode. CancelAllNotifications clears them all through the same class.
 */
using UnityEngine;

class LocalNotification
{
	private static string fullClassName = "com.vit.android.notifications.UnityNotificationManager";
	private static string mainActivityClassName = "org.dordevel.dordevelsdkunity.DordevelUnitySDKActivity";
			
	
	public static void SendNotification(int id, System.TimeSpan delay, string title, string message)
	{
		// TotalSeconds is truncated, so a delay under one second becomes zero.
		SendNotification(id, (long)delay.TotalSeconds, title, message, Color.white, true, true, true, NotificationExecuteMode.Inexact);
	}
	
	public static void SendNotification(int id, long delay, string title, string message, Color32 bgColor, 
	                                    bool sound = true, bool vibrate = true, bool lights = true, 
	                                    NotificationExecuteMode executeMode = NotificationExecuteMode.Inexact)
	{
		AndroidJavaClass cls = new AndroidJavaClass( fullClassName );
		// The delay is passed in milliseconds, the message is passed twice, and the colour is
		// packed as r*65536+g*256+b, so white 255,255,255 gives 16777215. executeMode goes as its
		// enum index, 0 to 2.
		cls.CallStatic ("SetNotification", id, delay*1000, title, message, message, sound?1:0, vibrate?1:0, lights?1:0, bgColor.r*65536 + bgColor.g*256+bgColor.b, (int)executeMode, mainActivityClassName  );
	}
	
	public static void CancelAllNotifications()
	{
		AndroidJavaClass cls = new AndroidJavaClass( fullClassName );
		if (cls != null)
		{
			cls.CallStatic("CancelAll");
		}
		Debug.Log("Cancel all");
	}
	
	public enum NotificationExecuteMode
	{
		Inexact,
		Exact,
		ExactAndAllowWhileIdle
	};
	
}
