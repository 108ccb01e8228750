// Stand-in for the recording SDK's Java class cn.werec.core.WeRecHelper (device side, not available here): keeps what it is told; a recording's file holds the numbers of the frames closed while it ran (one a line, told by YmtxRecordSDK); the support answer comes from Build.VERSION.SDK_INT and goes through UnitySendMessage after the delay, in stand-in time. Reset() (also run by Host.Reset) clears all but initialize's game id and activity, which the part sends once per process.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using com.unity3d.player;

namespace cn.werec.core
{
    [JavaClass("cn.werec.core.WeRecHelper")]
    public static class WeRecHelper
    {
        public const int MinSupportedSdk = 21; // Android 5.0, the first with MediaProjection screen capture
        public static UnityPlayerActivity Activity;
        public static int GameId, Fps;
        public static long Rate, MaxRecDuration, MinRecDuration;
        public static bool Recording, PluginStarted;
        public static string LastVideo;
        public static readonly List<int> Frames = new List<int>();
        public static readonly List<string> Played = new List<string>(), Uploads = new List<string>();
        public static readonly Dictionary<string, object> Properties = new Dictionary<string, object>();
        static int videos;
        static Runner runner;

        static WeRecHelper() { Host.OnReset += Reset; }

        public static void Reset()
        {
            Recording = PluginStarted = false;
            LastVideo = null;
            Fps = 0;
            Rate = MaxRecDuration = MinRecDuration = 0;
            Frames.Clear(); Played.Clear(); Uploads.Clear(); Properties.Clear();
        }

        public static void initialize(UnityPlayerActivity activity, int gameId) { Activity = activity; GameId = gameId; }
        public static void startRecording() { Recording = true; Frames.Clear(); }
        public static bool isRecording() { return Recording; }

        public static string stopRecording()
        {
            if (!Recording) return "";
            Recording = false;
            string dir = Path.Combine(Path.GetTempPath(), "werec");
            Directory.CreateDirectory(dir);
            LastVideo = Path.Combine(dir, "video_" + Environment.ProcessId + "_" + ++videos + ".txt");
            File.WriteAllLines(LastVideo, Frames.ConvertAll(f => f.ToString()));
            return LastVideo;
        }

        public static string stopRecordingAndAutoPlay()
        {
            string path = stopRecording();
            if (path != "") palyWeRecVideo(path);
            return path;
        }

        public static void palyWeRecVideo(string path) { Played.Add(path); }
        public static void palyWeRecVideo(string path, long delay) { After(delay, () => Played.Add(path)); }
        public static void startWeRecPlugin() { PluginStarted = true; }
        public static void setProperty(string key, object value) { Properties[key] = value; }
        public static int isSupport() { return android.os.Build.VERSION.SDK_INT >= MinSupportedSdk ? 1 : 0; }

        public static void isSupportForUnity(string objectName, long delay)
        {
            string answer = isSupport() == 1 ? "onSupportDevice" : "onNonSupportDevice";
            After(delay, () => UnityPlayer.UnitySendMessage(objectName, answer, ""));
        }

        public static void isSupportForUnity(string objectName) { isSupportForUnity(objectName, 0L); }
        public static void setVideoProperty(int fps, long rate) { Fps = fps; Rate = rate; }
        public static void setMaxRecDuration(long duration) { MaxRecDuration = duration; }
        public static void setMinRecDuration(long duration) { MinRecDuration = duration; }
        public static void uploadVideoFile() { uploadVideoFile(LastVideo); }
        public static void uploadVideoFile(string path) { Uploads.Add(path); }

        internal static void FrameClosed(int frame) { if (Recording) Frames.Add(frame); }

        static void After(long ms, Action action)
        {
            if (runner == null)
            {
                var go = new GameObject("WeRecHelper (Java side)");
                UnityEngine.Object.DontDestroyOnLoad(go);
                runner = go.AddComponent<Runner>();
            }
            runner.StartCoroutine(Wait(ms / 1000f, action));
        }

        static IEnumerator Wait(float seconds, Action action)
        {
            yield return new WaitForSeconds(seconds);
            action();
        }

        class Runner : MonoBehaviour { }
    }
}
