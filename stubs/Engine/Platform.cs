// Stand-in for the Unity engine (UnityEngine): the social API, routed to whichever platform is
// active, and the Java bridge, routed to the Android device stand-in (Services/AndroidDevice.cs).
using System;

namespace UnityEngine.SocialPlatforms
{
    public interface ILocalUser
    {
        bool authenticated { get; }

        void Authenticate(Action<bool> callback);
    }

    public interface ISocialPlatform
    {
        ILocalUser localUser { get; }

        void ShowLeaderboardUI();

        void ShowAchievementsUI();

        void ReportProgress(string achievementID, double progress, Action<bool> callback);

        void ReportScore(long score, string board, Action<bool> callback);
    }
}

namespace UnityEngine
{
    using UnityEngine.SocialPlatforms;

    public static class Social
    {
        /// <summary>
        /// This is null until a platform is assigned, so every Social call throws until then; Unity
        /// supplies a default platform.
        /// </summary>
        public static ISocialPlatform Active { get; set; }

        public static ILocalUser localUser { get { return Active.localUser; } }

        public static void ShowLeaderboardUI() { Active.ShowLeaderboardUI(); }

        public static void ShowAchievementsUI() { Active.ShowAchievementsUI(); }

        public static void ReportProgress(string achievementID, double progress, Action<bool> callback) { Active.ReportProgress(achievementID, progress, callback); }

        public static void ReportScore(long score, string board, Action<bool> callback) { Active.ReportScore(score, board, callback); }
    }

    public class AndroidJavaObject
    {
        internal readonly string className;

        internal AndroidJavaObject(string className) { this.className = className; }

        public FieldType GetStatic<FieldType>(string fieldName) { return (FieldType)AndroidDevice.GetStatic(className, fieldName); }

        public void CallStatic(string methodName, params object[] args) { AndroidDevice.CallStatic(className, methodName, args); }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }

    public sealed class AndroidJNI
    {
        /// <summary>
        /// This attaches nothing and always returns 0, the JNI success code.
        /// </summary>
        public static int AttachCurrentThread() { return 0; }
    }
}
