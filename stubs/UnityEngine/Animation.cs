// Stand-in for Unity's legacy Animation, AnimationState, AnimationClip, WrapMode and Animator (engine not available here): a clip plays for its length/speed in Time.time; nothing is posed.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum WrapMode { Default = 0, Once = 1, Loop = 2, PingPong = 4, ClampForever = 8 }

    public class AnimationClip : Object
    {
        public float length { get; set; }
        public AnimationClip() { }
        public AnimationClip(string name, float length) { this.name = name; this.length = length; }
    }

    public class AnimationState
    {
        internal bool on;
        internal float start;
        public AnimationClip clip { get; internal set; }
        public string name { get; internal set; }
        public float speed = 1;
        public WrapMode wrapMode;
        public float length { get { return clip.length; } }
        internal bool playing
        {
            // A state left at WrapMode.Default stops after one pass here, while Unity's Default
            // takes the wrap mode set on the clip or the Animation.
            get { return on && (wrapMode == WrapMode.Loop || wrapMode == WrapMode.PingPong || wrapMode == WrapMode.ClampForever || (Time.time - start) * Math.Abs(speed) < length); }
        }
    }

    public class Animation : Behaviour
    {
        public AnimationClip clip;
        readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();

        public void AddClip(AnimationClip clip, string newName) { states[newName] = new AnimationState { clip = clip, name = newName }; }

        AnimationState State(string name)
        {
            if (clip != null && !states.ContainsKey(clip.name)) AddClip(clip, clip.name);
            AnimationState s;
            return name != null && states.TryGetValue(name, out s) ? s : null;
        }

        public AnimationState this[string name] { get { return State(name); } }
        public AnimationClip GetClip(string name) { AnimationState s = State(name); return s == null ? null : s.clip; }

        public bool Play() { return clip != null && Play(clip.name); }
        // Stops the others; a state already playing is not rewound.
        public bool Play(string animation)
        {
            AnimationState s = State(animation);
            if (s == null) return false;
            bool was = s.playing;
            Stop();
            s.on = true;
            if (!was) s.start = Time.time;
            return true;
        }

        public void Stop() { foreach (AnimationState s in states.Values) s.on = false; }

        public bool isPlaying { get { foreach (AnimationState s in states.Values) if (s.playing) return true; return false; } }
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        /// <summary>
        /// Any name is stored here, while Unity's Animator knows only its controller's parameters
        /// and warns on others.
        /// </summary>
        public void SetBool(string name, bool value) { bools[name] = value; }
        public bool GetBool(string name) { bool v; return bools.TryGetValue(name, out v) && v; }
    }
}
