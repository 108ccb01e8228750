// Stand-in for the FingerGestures plug-in (plain): the host builds a gesture and hands it to a recognizer, which sends it to its GameObject as OnTap/OnDoubleTap/OnSwipe/OnPinch/OnTwist/OnDrag.
using System.Collections.Generic;
using UnityEngine;

public static class FingerGestures
{
    public enum SwipeDirection { Right, Left, Up, Down }

    public static Vector2 Centimeters(this Vector2 pixels) { return pixels * (2.54f / Screen.dpi); }
}

public enum ContinuousGesturePhase { Started, Updated, Ended }

public class Gesture { public List<Vector2> Fingers = new List<Vector2>(); }
public class TapGesture : Gesture { public int Taps = 1; }
public class SwipeGesture : Gesture { public FingerGestures.SwipeDirection Direction; }
public class PinchGesture : Gesture { public float Delta; }
public class TwistGesture : Gesture { }
public class DragGesture : Gesture { public Vector2 DeltaMove; public ContinuousGesturePhase Phase; }

// Raise(g) is the host's call: the gesture goes to the GameObject as "On" + the recognizer's kind.
public class GestureRecognizer<T> : MonoBehaviour where T : Gesture
{
    public void Raise(T gesture) { SendMessage(Message(gesture), gesture, SendMessageOptions.DontRequireReceiver); }
    protected virtual string Message(T gesture) { return "On" + GetType().Name.Replace("Recognizer", ""); }
}

public class TapRecognizer : GestureRecognizer<TapGesture>
{
    protected override string Message(TapGesture gesture) { return gesture.Taps == 2 ? "OnDoubleTap" : "OnTap"; }
}
public class SwipeRecognizer : GestureRecognizer<SwipeGesture> { }
public class PinchRecognizer : GestureRecognizer<PinchGesture> { }
public class TwistRecognizer : GestureRecognizer<TwistGesture> { }
public class DragRecognizer : GestureRecognizer<DragGesture> { }

// Screen.dpi, which Centimeters reads, is not in the engine core's Screen.
namespace UnityEngine
{
    public static partial class Screen { public static float dpi = 160; }
}
