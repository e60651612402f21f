// Stand-in for the Android device and the game's Java plug-ins on it (the notification and share
// classes): reminders are kept as pending and printed whenever they change; the share sheet is
// printed.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Dispatches each static call on its joined class and method name: the three notification
    /// calls edit one static pending list and then print all of it, while an unknown name is only
    /// logged.
    /// </summary>
    internal static class AndroidDevice
    {
        sealed class Reminder
        {
            public string title, content;
            public int seconds;
            public float due;
        }

        static readonly List<Reminder> pending = new List<Reminder>();

        internal static void Reset() { pending.Clear(); }

        internal static object GetStatic(string className, string field)
        {
            if (className == "com.unity3d.player.UnityPlayer" && field == "currentActivity") return new AndroidJavaObject("android.app.Activity");
            Debug.Log("[device] " + className + " has no static " + field);
            return null;
        }

        internal static void CallStatic(string className, string method, object[] args)
        {
            switch (className + "." + method)
            {
                case "com.example.sharetesing.Share.launchActivity":
                    Debug.Log("[device] share sheet: " + args[1] + " - " + args[2]);
                    return;
                case "com.example.sharetesing.AndroidLNoticfication.notifyUser":
                    int seconds = (int)args[2];
                    pending.Add(new Reminder { title = (string)args[0], content = (string)args[1], seconds = seconds, due = Time.realtimeSinceStartup + seconds });
                    break;
                case "com.example.sharetesing.AndroidLNoticfication.cancelAllNotification":
                    pending.Clear();
                    break;
                case "com.example.sharetesing.AndroidLNoticfication.cancelCurrentNotification":
                    pending.RemoveAll(r => r.due <= Time.realtimeSinceStartup);
                    break;
                default:
                    Debug.Log("[device] " + className + " has no method " + method);
                    return;
            }
            if (pending.Count == 0) Debug.Log("[device] reminders: none");
            foreach (Reminder r in pending) Debug.Log("[device] reminder in " + r.seconds + " s: " + r.title + ": " + r.content);
        }
    }
}
