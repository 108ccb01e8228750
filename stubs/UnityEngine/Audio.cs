// Stand-in for Unity's AudioSource and AudioClip (engine not available here): nothing is heard; a source plays for its clip's length in Time.time.
namespace UnityEngine
{
    public class AudioClip : Object
    {
        public float length { get; set; }
        public AudioClip() { }
        public AudioClip(string name, float length) { this.name = name; this.length = length; }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        bool on, paused;
        float start, at;

        public bool isPlaying { get { return on && !paused && clip != null && Time.time - start < clip.length; } }

        public void Play() { on = clip != null; paused = false; start = Time.time; }
        public void Stop() { on = paused = false; }
        public void Pause() { if (isPlaying) { paused = true; at = Time.time - start; } }
        public void UnPause() { if (paused) { paused = false; start = Time.time - at; } }

        void OnDisable() { Stop(); }
    }
}
