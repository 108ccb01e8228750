// Stand-in for Unity's RenderSettings (engine not available here): only the fog switch, kept for whoever reads it.
namespace UnityEngine
{
    public static class RenderSettings
    {
        public static bool fog { get; set; }
    }
}
