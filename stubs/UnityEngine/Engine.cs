// Stand-in for Unity's small engine classes (engine not available here): Time, Debug, Screen, Application, GUI.Button,
// Resources, Camera, yield instructions, scene loading and attributes.
using System;
using System.Collections;
using System.Linq;

namespace UnityEngine
{
    public enum RuntimePlatform { OSXEditor, OSXPlayer, WindowsPlayer, WindowsEditor, IPhonePlayer, Android, LinuxPlayer }
    public enum CameraClearFlags { Skybox = 1, SolidColor = 2, Depth = 3, Nothing = 4 }

    public static class Time
    {
        public static float time { get; private set; }
        public static float deltaTime { get; private set; }
        public static float unscaledTime { get; private set; }
        public static float fixedTime { get; private set; }
        public static float fixedDeltaTime = 0.02f;
        public static float timeScale = 1;
        public static int frameCount { get; private set; }

        internal static void ResetClock()
        {
            time = deltaTime = unscaledTime = fixedTime = 0;
            fixedDeltaTime = 0.02f;
            timeScale = 1;
            frameCount = 0;
        }

        internal static void Advance(float dt)
        {
            frameCount++;
            unscaledTime += dt;
            // deltaTime has no upper limit here, unlike Unity, which caps it at
            // Time.maximumDeltaTime.
            deltaTime = dt * timeScale;
            time += deltaTime;
        }

        internal static void StepFixed() { fixedTime += fixedDeltaTime; }
    }

    public static class Debug
    {
        static void Write(string level, object message)
        {
            string line = level + (message == null ? "Null" : message.ToString());
            lock (Host.Log) Host.Log.Add(line); // Unity's Debug.Log may be called from any thread
            Console.WriteLine(line);
        }
        public static void Log(object message) { Write("", message); }
        public static void Log(object message, Object context) { Write("", message); }
        public static void LogWarning(object message) { Write("Warning: ", message); }
        public static void LogWarning(object message, Object context) { Write("Warning: ", message); }
        public static void LogError(object message) { Write("Error: ", message); }
        public static void LogError(object message, Object context) { Write("Error: ", message); }
        public static void LogException(Exception exception) { Write("Exception: ", exception); }
    }

    public static partial class Screen
    {
        /// <summary>
        /// These are fixed values in this stub, while Unity reports the real screen or window size.
        /// </summary>
        public static int width = 1280;
        public static int height = 720;
    }

    public static partial class Application
    {
        public static RuntimePlatform platform { get { return Host.Platform; } }
        /// <summary>
        /// This is always true here, while Unity gives false in the editor outside Play mode.
        /// </summary>
        public static bool isPlaying { get { return true; } }
        public static string loadedLevelName { get; internal set; } = "";
        /// <summary>
        /// These are fixed folders in this stub and are not Unity's StreamingAssets or
        /// per-application data folders.
        /// </summary>
        public static string streamingAssetsPath = System.IO.Directory.GetCurrentDirectory();
        public static string persistentDataPath = System.IO.Path.GetTempPath();

        /// <summary>
        /// The request is only recorded here, and nothing quits, unlike a Unity player, which
        /// closes.
        /// </summary>
        public static void Quit() { Host.QuitRequested = true; }
        public static void OpenURL(string url) { Host.OpenedUrls.Add(url); }

        public static void LoadLevel(string name) { Load(name, false, true); }
        public static void LoadLevelAdditive(string name) { Load(name, true, true); }
        public static AsyncOperation LoadLevelAsync(string name) { return Load(name, false, false); }
        public static AsyncOperation LoadLevelAdditiveAsync(string name) { return Load(name, true, false); }

        // A load takes Host.LoadFrames frames to reach 0.9 and is held there while allowSceneActivation is false;
        // the scene is then built at the end of a frame (a plain LoadLevel at the end of this one).
        static AsyncOperation Load(string name, bool additive, bool now)
        {
            var op = new AsyncOperation { sceneName = name, additive = additive, frames = now ? Host.LoadFrames : 0, progress = now ? 0.9f : 0 };
            if (!Host.scenes.ContainsKey(name))
            {
                Host.LoadScene(name, additive);
                op.isDone = true;
                op.progress = 1;
                return op;
            }
            Host.loads.Add(op);
            return op;
        }
    }

    public class YieldInstruction { }

    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current { get { return null; } }
        public bool MoveNext() { return keepWaiting; }
        public void Reset() { }
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public sealed class WaitForEndOfFrame : YieldInstruction { }
    public sealed class WaitForFixedUpdate : YieldInstruction { }

    public class AsyncOperation : CustomYieldInstruction
    {
        internal string sceneName;
        internal bool additive;
        internal int frames;
        public bool isDone { get; internal set; }
        public float progress { get; internal set; }
        public bool allowSceneActivation = true;
        public override bool keepWaiting { get { return !isDone; } }

        internal void Step()
        {
            progress = ++frames >= Host.LoadFrames ? 0.9f : 0.9f * frames / Host.LoadFrames;
        }

        internal void Finish()
        {
            if (progress < 0.9f || !allowSceneActivation) return;
            Host.loads.Remove(this);
            Host.LoadScene(sceneName, additive);
            progress = 1;
            isDone = true;
        }
    }

    public static partial class GUI
    {
        public static bool Button(Rect position, string text) { return Host.GUIClicked(position); }
    }

    public static class Resources
    {
        public static Object Load(string path)
        {
            Object asset;
            return Host.resources.TryGetValue(path, out asset) ? asset : null;
        }
        // A prefab loaded as a component type gives that component of the prefab.
        public static Object Load(string path, Type type)
        {
            Object o = Load(path);
            if (o is GameObject g && typeof(Component).IsAssignableFrom(type)) return g.GetComponent(type);
            return type.IsInstanceOfType(o) ? o : null;
        }
        public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }
    }

    public class RenderTexture : Texture { }

    public partial class Camera : Behaviour
    {
        public float depth;
        public CameraClearFlags clearFlags = CameraClearFlags.Skybox;
        public int cullingMask = -1;

        public static Camera main
        {
            get { return allCameras.FirstOrDefault(c => c.tag == "MainCamera"); }
        }

        public static Camera[] allCameras
        {
            get { return Object.FindObjectsOfType(typeof(Camera)).Cast<Camera>().Where(c => c.enabled).ToArray(); }
        }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class RequireComponent : Attribute
    {
        public Type m_Type0, m_Type1, m_Type2;
        public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
        public RequireComponent(Type requiredComponent, Type requiredComponent2) : this(requiredComponent) { m_Type1 = requiredComponent2; }
        public RequireComponent(Type requiredComponent, Type requiredComponent2, Type requiredComponent3) : this(requiredComponent, requiredComponent2) { m_Type2 = requiredComponent3; }
    }
}
