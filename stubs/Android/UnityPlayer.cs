// Stand-in for Unity's Java player class com.unity3d.player.UnityPlayer (device side, not available here): currentActivity, whose runOnUiThread runs the runnable at once (the UI thread is this one), and UnitySendMessage, delivered to the named active GameObject like SendMessage.
using UnityEngine;

namespace com.unity3d.player
{
    [JavaClass("com.unity3d.player.UnityPlayer")]
    public class UnityPlayer
    {
        public static readonly UnityPlayerActivity currentActivity = new UnityPlayerActivity();

        public static void UnitySendMessage(string objectName, string method, string message)
        {
            GameObject go = GameObject.Find(objectName);
            if (go != null) go.SendMessage(method, message);
        }
    }

    public class UnityPlayerActivity
    {
        public void runOnUiThread(AndroidJavaRunnable runnable) { runnable(); }
    }
}
