// Stand-in for Unity's Input and KeyCode (engine not available here): a key is down while the host holds it (Host.HoldKey).
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode { None = 0, Escape = 27 }

    public static class Input
    {
        internal static readonly HashSet<KeyCode> held = new HashSet<KeyCode>();
        public static bool GetKey(KeyCode key) { return held.Contains(key); }
    }

    public static partial class Host
    {
        public static void HoldKey(KeyCode k, bool held) { if (held) Input.held.Add(k); else Input.held.Remove(k); }
    }
}
