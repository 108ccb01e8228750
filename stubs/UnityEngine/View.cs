// Stand-in for Unity's camera projection, GUI.DrawTexture and the screen's pixels (engine not available here): the host paints the screen, GUI textures are drawn over it.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public partial class Camera
    {
        public float fieldOfView = 60;
        public float aspect => (float)Screen.width / Screen.height;

        // Perspective projection onto Screen.width x Screen.height pixels, origin bottom-left; z is the distance along the view axis.
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 v = Quaternion.Inverse(transform.rotation) * (position - transform.position);
            float f = 1 / MathF.Tan(fieldOfView * Mathf.Deg2Rad / 2);
            return new Vector3((f / aspect * v.x / v.z + 1) / 2 * Screen.width, (f * v.y / v.z + 1) / 2 * Screen.height, v.z);
        }
    }

    public static partial class GUI
    {
        public static void DrawTexture(Rect position, Texture image) => Host.Drawn.Add(new KeyValuePair<Rect, Texture>(position, image));
    }

    public static partial class Host
    {
        static Color[] screen;
        static int screenW;
        static readonly bool screenHook = HookScreen();
        static bool HookScreen() { OnReset += () => screen = null; return true; }

        // What GUI.DrawTexture drew this frame, in GUI coordinates (origin top-left).
        public static readonly List<KeyValuePair<Rect, Texture>> Drawn = new List<KeyValuePair<Rect, Texture>>();
        internal static void ClearDrawn() => Drawn.Clear();

        public static void PaintScreen(Func<int, int, Color> pixel)
        {
            screenW = Screen.width;
            screen = new Color[Screen.width * Screen.height];
            for (int i = 0; i < screen.Length; i++) screen[i] = pixel(i % screenW, i / screenW);
        }

        // The painted pixel (origin bottom-left) with this frame's GUI textures blended over it.
        public static Color ScreenPixel(int x, int y)
        {
            Color c = screen != null && x >= 0 && x < screenW && y >= 0 && y < screen.Length / screenW ? screen[y * screenW + x] : default;
            float gx = x + 0.5f, gy = Screen.height - y - 0.5f;
            foreach (var d in Drawn)
            {
                Rect r = d.Key;
                if (!(d.Value is Texture2D t) || !r.Contains(new Vector2(gx, gy))) continue;
                Color s = t.GetPixel((int)((gx - r.x) / r.width * t.width), (int)((r.yMax - gy) / r.height * t.height));
                c = new Color(s.r * s.a + c.r * (1 - s.a), s.g * s.a + c.g * (1 - s.a), s.b * s.a + c.b * (1 - s.a), s.a + c.a * (1 - s.a));
            }
            return c;
        }
    }
}
