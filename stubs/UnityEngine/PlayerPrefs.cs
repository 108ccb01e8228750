// Stand-in for Unity's PlayerPrefs and SystemInfo (engine not available here): prefs kept in memory; the device id is Host.DeviceId; Host.Reset clears what this folder's host settings hold.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> prefs = new Dictionary<string, object>();

        public static bool HasKey(string key) { return prefs.ContainsKey(key); }
        public static void SetInt(string key, int value) { prefs[key] = value; }
        public static int GetInt(string key) { return GetInt(key, 0); }
        public static int GetInt(string key, int defaultValue) { object v; return prefs.TryGetValue(key, out v) && v is int ? (int)v : defaultValue; }
        public static void SetString(string key, string value) { prefs[key] = value; }
        public static string GetString(string key) { return GetString(key, ""); }
        public static string GetString(string key, string defaultValue) { object v; return prefs.TryGetValue(key, out v) && v is string ? (string)v : defaultValue; }
        public static void DeleteAll() { prefs.Clear(); }
    }

    public static class SystemInfo
    {
        public static string deviceUniqueIdentifier { get { return Host.DeviceId; } }
    }

    public static partial class Host
    {
        public const string DefaultDeviceId = "standin-device-0001";
        public static string DeviceId = DefaultDeviceId;
        // Host.Reset also puts back the device id, the keys held and the fog.
        static readonly bool leavesReset = HookReset();
        static bool HookReset() { OnReset += () => { DeviceId = DefaultDeviceId; Input.held.Clear(); RenderSettings.fog = false; }; return true; }
    }
}
