// The gestures part of the example (job 15): once a card is found and its model selected, a swipe and a pinch, handed to
// the FingerGestures stand-in's recognizers, turn and scale that model (the turn at once, the scale eased over frames).
using UnityEngine;

static partial class Program
{
    // What the AR scene holds beside MultiModelManager: swipe-to-rotate and pinch-to-scale aimed at its selected model.
    static void Gestures(MultiModelManager models)
    {
        InteractionManager input = UnitySingleton<InteractionManager>.Instance;
        if (input == null) input = new GameObject("Input").AddComponent<InteractionManager>();
        var swipe = models.gameObject.AddComponent<MultiModelSwipeToRotate>();
        swipe.rotateConfigs = new[]
        {
            new RotateConfig { direction = FingerGestures.SwipeDirection.Left, eulerAngles = new Vector3(0, 45, 0) },
            new RotateConfig { direction = FingerGestures.SwipeDirection.Right, eulerAngles = new Vector3(0, -45, 0) },
        };
        models.gameObject.AddComponent<MultiModelPinchToScale>();
        Host.RunFrames(1);

        Transform model = models.CurrentSelectTransform;
        Debug.Log("Swipe left, then pinch out by 50 px with two fingers, on " + (model != null ? model.name : "no model"));
        var left = new SwipeGesture { Direction = FingerGestures.SwipeDirection.Left };
        left.Fingers.Add(new Vector2(600, 360));
        input.GetComponent<SwipeRecognizer>().Raise(left);
        var pinch = new PinchGesture { Delta = 50 };
        pinch.Fingers.Add(new Vector2(560, 360));
        pinch.Fingers.Add(new Vector2(720, 360));
        input.GetComponent<PinchRecognizer>().Raise(pinch);
        Host.RunSeconds(1f);
        if (model != null)
            Debug.Log(model.name + " turned to " + model.localEulerAngles.y.ToString("0") + " degrees about Y, scaled to " + model.localScale.x.ToString("0.00"));
    }
}
