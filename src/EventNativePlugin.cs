/*
 * Bridges to Android Java classes through AndroidJavaClass static calls, for sharing text and for
 * posting and cancelling local notifications.
 */
using UnityEngine;

public class EventNativePlugin : MonoBehaviour {
	public static void Share(string subject, string content){

		// Gets the running Unity activity, which the Java share method needs in order to start its
		// activity.
		AndroidJavaClass player = new AndroidJavaClass ("com.unity3d.player.UnityPlayer");
		AndroidJavaObject currentActivity = player.GetStatic<AndroidJavaObject> ("currentActivity");

		AndroidJavaClass share = new AndroidJavaClass ("com.example.sharetesing.Share");

		share.CallStatic ("launchActivity", currentActivity, subject, content);
	}

	/// <summary>
	/// Sends the title, content, time and the vibrate, sound and lights flags to the Java
	/// notifyUser method.
	/// </summary>
	public static void AddNoticfication(string title, string content, int time, int noticeType, bool useVibrate, bool useSound, bool useLights){
		AndroidJavaClass noticfication = new AndroidJavaClass ("com.example.sharetesing.AndroidLNoticfication");
		noticfication.CallStatic ("notifyUser", title, content, time, useVibrate, useSound, useLights);
	}

	public static void CancelAllNoticefication(){
		AndroidJavaClass noticfication = new AndroidJavaClass ("com.example.sharetesing.AndroidLNoticfication");
		noticfication.CallStatic ("cancelAllNotification");
	}

	/// <summary>
	/// Apart from CancelCurrentNotification, the methods from here down are empty or return fixed
	/// values: false or 0.
	/// </summary>
	public static void CancelSpecificNoticficationByContent(string content){
	}


	/// <summary>
	/// Unlike its neighbours below, this method forwards to a Java method.
	/// </summary>
	public static void CancelCurrentNotification(){
		AndroidJavaClass noticfication = new AndroidJavaClass ("com.example.sharetesing.AndroidLNoticfication");
		noticfication.CallStatic ("cancelCurrentNotification");
	}

	public static bool CheckNoticfication(string content){
		return false;
	}

	public static void EnableNoticfication(){

	}
		
	public static void PendingNoticfication(){

	}

	public static int CheckNoticficationNum(){
		return 0;
	}
}
