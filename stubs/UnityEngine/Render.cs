// Stand-in for Unity's renderers, materials, textures, sprites, Canvas and RectTransform (engine not available here): plain state, pixels held in memory.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public partial class GameObject { public Renderer renderer => GetComponent<Renderer>(); }
    public partial class Component { public Renderer renderer => GetComponent<Renderer>(); }

    public class Renderer : Component
    {
        Material shared;
        [NonSerialized] Material own;
        public bool enabled = true;
        public Bounds localBounds = new Bounds(Vector3.zero, Vector3.one);
        public Material sharedMaterial { get => shared; set { shared = value; own = null; } }
        // The first read makes this renderer its own copy, as Unity does.
        public Material material
        {
            get
            {
                if (own == null && shared != null) { own = new Material(shared) { name = shared.name + " (Instance)" }; shared = own; }
                return shared;
            }
            set { shared = own = value; }
        }
        // World-space box around localBounds as the object's transform places it.
        public Bounds bounds
        {
            get
            {
                Vector3 lo = new Vector3(float.MaxValue, float.MaxValue, float.MaxValue), hi = -lo;
                for (int i = 0; i < 8; i++)
                {
                    var c = localBounds.center + Vector3.Scale(localBounds.extents, new Vector3((i & 1) * 2 - 1, (i & 2) - 1, (i & 4) / 2 - 1));
                    var p = transform.TransformPoint(c);
                    lo = new Vector3(Math.Min(lo.x, p.x), Math.Min(lo.y, p.y), Math.Min(lo.z, p.z));
                    hi = new Vector3(Math.Max(hi.x, p.x), Math.Max(hi.y, p.y), Math.Max(hi.z, p.z));
                }
                return new Bounds((lo + hi) * 0.5f, hi - lo);
            }
        }
    }

    public class MeshRenderer : Renderer { }

    public class Material : Object
    {
        readonly Dictionary<string, Color> colors = new Dictionary<string, Color>();
        public Texture mainTexture;
        public Material() { }
        public Material(Material source)
        {
            name = source.name; mainTexture = source.mainTexture;
            colors = new Dictionary<string, Color>(source.colors);
        }
        public void SetColor(string propertyName, Color color) => colors[propertyName] = color;
        public Color GetColor(string propertyName) => colors.TryGetValue(propertyName, out var c) ? c : default;
    }

    public class Texture : Object
    {
        public int width { get; protected set; }
        public int height { get; protected set; }
    }

    public enum TextureFormat { RGB24 = 3, RGBA32 = 4 }

    public class Texture2D : Texture
    {
        readonly Color[] px;
        readonly TextureFormat format;
        public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, true) { }
        /// <summary>
        /// The mipmap flag is ignored and only one level of pixels is kept, unlike Unity, which
        /// builds a mip chain when the flag is true.
        /// </summary>
        public Texture2D(int width, int height, TextureFormat format, bool mipmap)
        {
            this.width = width; this.height = height; this.format = format;
            px = new Color[width * height];
        }
        // Coordinates outside the texture wrap around (Unity's default Repeat wrap mode).
        int At(int x, int y) => ((y % height + height) % height) * width + (x % width + width) % width;
        public Color GetPixel(int x, int y) => px[At(x, y)];
        public void SetPixel(int x, int y, Color c) { if (format == TextureFormat.RGB24) c.a = 1; px[At(x, y)] = c; }
        public Color[] GetPixels() => (Color[])px.Clone();
        public void SetPixels(Color[] colors) { for (int i = 0; i < px.Length; i++) SetPixel(i % width, i / width, colors[i]); }
        /// <summary>
        /// Apply has an empty body here, unlike Unity, where it uploads the changed pixels to the
        /// GPU; here SetPixel changes are readable at once.
        /// </summary>
        public void Apply() { }
        // Copies the stand-in screen's pixels in source (bottom-left origin) to destX, destY.
        public void ReadPixels(Rect source, int destX, int destY, bool recalculateMipMaps = true)
        {
            for (int j = 0; j < (int)source.height; j++)
                for (int i = 0; i < (int)source.width; i++)
                    SetPixel(destX + i, destY + j, Host.ScreenPixel((int)source.x + i, (int)source.y + j));
        }
    }

    public class Sprite : Object
    {
        public Texture2D texture { get; private set; }
        public Rect rect { get; private set; }
        /// <summary>
        /// The pivot is dropped here, unlike Unity, whose Sprite keeps it in its pivot property.
        /// </summary>
        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) => new Sprite { texture = texture, rect = rect };
    }

    public enum RenderMode { ScreenSpaceOverlay, ScreenSpaceCamera, WorldSpace }

    public class Canvas : Behaviour
    {
        public RenderMode renderMode;
        public Camera worldCamera;
    }

    public class RectTransform : Transform
    {
        public Vector2 sizeDelta;
        public Vector2 pivot = new Vector2(0.5f, 0.5f);
        /// <summary>
        /// rect comes from sizeDelta alone, which in Unity gives the size only when all four
        /// anchors meet at one point; Unity adds the spread between the anchors.
        /// </summary>
        public Rect rect => new Rect(-pivot.x * sizeDelta.x, -pivot.y * sizeDelta.y, sizeDelta.x, sizeDelta.y);
        // Bottom-left, top-left, top-right, bottom-right, in world space.
        public void GetWorldCorners(Vector3[] corners)
        {
            var r = rect;
            corners[0] = TransformPoint(new Vector3(r.xMin, r.yMin));
            corners[1] = TransformPoint(new Vector3(r.xMin, r.yMax));
            corners[2] = TransformPoint(new Vector3(r.xMax, r.yMax));
            corners[3] = TransformPoint(new Vector3(r.xMax, r.yMin));
        }
    }
}
