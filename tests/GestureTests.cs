/*
 * Tests how raised gestures, slider moves and clicks reach models. InteractionManager hears the
 * recognizers' gestures, and the Interaction translators turn swipes, pinches and drags into
 * rotate and scale values. ModelController, InteractionCameraView and the swipe and pinch actions
 * then apply those values to transforms, eased over time. The helpers raise each gesture on the
 * recognizer beside the singleton InteractionManager, so Input must exist before any of them runs.
 * Each test resets Host, builds its objects and runs a frame so components start. It then raises
 * gestures and checks angles, positions and scales.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using D = FingerGestures.SwipeDirection;
using P = ContinuousGesturePhase;

// Job 15: gestures handed to the FingerGestures stand-in's recognizers turn and scale models, tweened by the DOTween stand-in.
public class GestureTests
{
    // The input object a scene holds: InteractionManager (its recognizers come by RequireComponent) and the gesture translators.
    static GameObject Input()
    {
        return Scene.Make("Input", null, typeof(InteractionManager), typeof(InteractionPinchToScale), typeof(InteractionSwipeToRotate), typeof(InteractionDragToRotate));
    }

    /// <summary>
    /// Adds n touch points at the origin; only their count matters, as in three-finger pinches or
    /// two-finger drags.
    /// </summary>
    static T Fingers<T>(T g, int n) where T : Gesture { for (int i = 0; i < n; i++) g.Fingers.Add(Vector2.zero); return g; }
    static InteractionManager Im { get { return UnitySingleton<InteractionManager>.Instance; } }
    static void Swipe(D d) { Im.GetComponent<SwipeRecognizer>().Raise(Fingers(new SwipeGesture { Direction = d }, 1)); }
    static void Pinch(float delta, int n = 2) { Im.GetComponent<PinchRecognizer>().Raise(Fingers(new PinchGesture { Delta = delta }, n)); }
    static void Drag(float x, float y, P phase, int n = 1) { Im.GetComponent<DragRecognizer>().Raise(Fingers(new DragGesture { DeltaMove = new Vector2(x, y), Phase = phase }, n)); }
    static Slider NewSlider(string name) { return Scene.Make(name, null, typeof(Slider)).GetComponent<Slider>(); }
    static void Near(float want, float got) { Assert.Equal(want, got, 2); }

    static ModelController Dog()
    {
        var dog = Scene.Make("Dog", null, typeof(Animator));
        dog.transform.localScale = Vector3.one * 2;
        Scene.Make("Leg", dog.transform, typeof(ModelAction));
        return dog.AddComponent<ModelController>();
    }

    [Fact]
    public void Job15_GesturesSlidersAndClicksTurnAndScaleTheModel()
    {
        Host.Reset();
        Input();
        Scene.Make("Managers", null, typeof(FaYinManager), typeof(SoundManager), typeof(MyTrackableEventManager), typeof(MultiModelManager));
        Host.RegisterResource("Sound/DogFX", new AudioClip("DogFX", 2));
        var sliders = Scene.Make("Sliders").AddComponent<ModelSliderController>();
        sliders.RotationSlider = NewSlider("Rotation");
        sliders.ScaleSlider = NewSlider("Scale");
        ModelController dog = Dog();
        int clicks = 0;
        dog.OnModelClick += () => clicks++;
        Host.RunFrames(1);

        Swipe(D.Right);
        Pinch(25);
        // The three-finger pinch adds nothing. Only the first pinch counts, taking the scale value
        // from 0.5 to 0.75, which is also why ScaleSlider later reads 0.75.
        Pinch(25, 3);
        Host.RunSeconds(0.2f);
        // A right swipe lowers the rotation value by 0.1 to 0.4, and 0.4 x 360 = 144 degrees.
        Near(144, dog.transform.localEulerAngles.y); // the midpoint 0.5 less 0.1
        Near(3.5f, dog.transform.localScale.x); // BaseScale 2 x (1 + 0.25 x 2 x MaxScale)
        Assert.Contains("InteractionManager OnPinch", Host.Log);

        Drag(16, 0, P.Started);
        Host.RunFrames(1);
        Drag(16, 0, P.Ended);
        Host.RunFrames(1);
        // 0.254 x 360 = 91.44 degrees a second, and the 3.048 degree turn is one frame of 1/30 s.
        Near(144 - 3.048f, dog.transform.localEulerAngles.y); // 0.254 cm x 360 per s, one frame

        sliders.RotationSlider.value = 0.25f;
        Host.RunSeconds(0.2f);
        Near(90, dog.transform.localEulerAngles.y);

        // Mouse-up on the child Leg selects the dog and plays its registered DogFX sound. It also
        // raises OnModelClick once and sets IsRun for a single frame.
        Host.MouseUp(dog.transform.Find("Leg").gameObject);
        Assert.Same(dog.transform, UnitySingleton<MultiModelManager>.Instance.CurrentSelectTransform);
        Assert.Equal("DogFX", UnitySingleton<SoundManager>.Instance.LastPlayMutex.clip.name);
        Assert.Equal(0.75f, sliders.ScaleSlider.value);
        Assert.Equal(1, clicks);
        var animator = dog.GetComponent<Animator>();
        Assert.True(animator.GetBool("IsRun"));
        Host.RunFrames(1);
        Assert.False(animator.GetBool("IsRun"));

        // Defaults are value 0.5 for both: scale back to the base 2 and rotation 0.5 x 360 = 180.
        sliders.AllBackSliderDefault();
        Host.RunSeconds(0.2f);
        Near(2, dog.transform.localScale.x);
        Near(180, dog.transform.localEulerAngles.y);
    }

    [Fact]
    public void InteractionPassesGesturesOnWithSwipeSignsAndSmoothedOneFingerDrags()
    {
        Host.Reset();
        Host.FrameTime = 1f / 120;
        Input();
        var got = new List<float>();
        var swipe = UnitySingleton<InteractionSwipeToRotate>.Instance;
        swipe.OnSwipeToRotateHorizontally += v => got.Add(v);
        swipe.OnSwipeToRotateVertically += v => got.Add(10 * v);
        var drag = UnitySingleton<InteractionDragToRotate>.Instance;
        drag.OnDragToRotate += v => got.Add(v.x);
        Im.HandleOnTap += g => got.Add(1);
        Im.HandleOnDoubleTap += g => got.Add(2);
        Im.HandleOnTwist += g => got.Add(3);
        Host.RunFrames(1);

        Im.GetComponent<TapRecognizer>().Raise(new TapGesture());
        Im.GetComponent<TapRecognizer>().Raise(new TapGesture { Taps = 2 });
        Im.GetComponent<TwistRecognizer>().Raise(new TwistGesture());
        // Right gives -0.1 and Left 0.1 horizontally. Up and Down give -0.1 and 0.1 vertically,
        // shown as -1 and 1 after the handler's factor of 10, while the undefined direction 9
        // reports nothing.
        foreach (D d in new[] { D.Right, D.Left, D.Up, D.Down, (D)9 }) Swipe(d);
        Assert.Equal(new[] { 1, 2, 3, -0.1f, 0.1f, -1f, 1f }, got);

        got.Clear();
        // Two-finger drags are ignored, so nothing is reported.
        Drag(16, 0, P.Started, 2);
        Host.RunFrames(1);
        Assert.Empty(got);
        Drag(16, 0, P.Started);
        Host.RunFrames(2);
        Drag(16, 0, P.Ended);
        Host.RunFrames(1);
        Assert.Equal(2, got.Count);
        // At 1/120 s a frame the full step is 91.44/120 degrees; the first report is a third of
        // that, and the second is larger as easing catches up.
        Near(91.44f / 3 / 120, got[0]); // eased a third of the way to 0.254 cm x 360 per s
        Assert.True(got[1] > got[0]);

        drag.reverseControls = true;
        // With reverseControls on, the same rightward drag reports a negative value.
        Drag(16, 0, P.Updated);
        Host.RunFrames(1);
        Assert.True(got[2] < 0);
    }

    [Fact]
    public void CameraViewMovesWithinItsZRangeAndPitchLimits()
    {
        Host.Reset();
        Input();
        var cam = Scene.Make("Camera");
        cam.transform.localPosition = new Vector3(0, 0, -10);
        var view = cam.AddComponent<InteractionCameraView>();
        view.minPosZ = -20;
        view.maxPosZ = -5;
        Host.RunFrames(1);

        // The camera moves 1 unit of z for every 10 of pinch delta: -10 becomes -8. Another 100
        // would reach 2, so it stops at maxPosZ -5.
        Pinch(20);
        Near(-8, cam.transform.localPosition.z);
        Pinch(100);
        Near(-5, cam.transform.localPosition.z);

        // At 1/30 s a frame the pitch would reach 91.44 after three frames, but stops at 60. Six
        // frames back, it would reach 60 - 182.88, but stops at -60, read as 300.
        Drag(0, 160, P.Started); // 30.48 degrees a frame
        Host.RunFrames(3);
        Near(60, cam.transform.localEulerAngles.z);
        Drag(0, -160, P.Updated);
        Host.RunFrames(6);
        Near(300, cam.transform.localEulerAngles.z);
    }

    [Fact]
    public void ModelControllerClampsScaleWrapsRotationAndListensOnlyWhileEnabled()
    {
        Host.Reset();
        Input();
        UnitySingleton<InteractionSwipeToRotate>.Instance.factor = 0.7f;
        ModelController dog = Dog();
        Host.RunFrames(1);

        Pinch(-100);
        Host.RunSeconds(0.2f);
        // A pinch of -100 drives the value below 0, so it is held at 0.
        Near(1, dog.transform.localScale.x); // value clamped to 0: BaseScale x (1 - MinScale)
        Pinch(25);
        Host.RunSeconds(0.2f);
        Near(1.5f, dog.transform.localScale.x);

        Swipe(D.Left);
        // The range runs -1 to 1. 0.5 + 0.7 = 1.2 passes the top and lands at -1, and a further
        // 0.7 gives -0.3.
        Assert.Equal(-1, dog.CurrentRotationYValue); // 0.5 + 0.7 jumps to the other end
        Swipe(D.Left);
        Near(-0.3f, dog.CurrentRotationYValue);

        // While disabled the controller ignores pinches. Enabling again restores the base scale
        // and a rotation value of 0.5 before the next pinch counts, so that pinch lands at 0.75.
        dog.gameObject.SetActive(false);
        Pinch(25);
        Assert.Equal(0.25f, dog.CurrentScaleValue);
        dog.gameObject.SetActive(true);
        Assert.Equal(Vector3.one * 2, dog.transform.localScale);
        Assert.Equal(0.5f, dog.CurrentRotationYValue);
        Pinch(25);
        Assert.Equal(0.75f, dog.CurrentScaleValue);
    }

    [Fact]
    public void RandomMoveGoesThroughItsRangesBackToBaseAndLoops()
    {
        Host.Reset();
        ModelController dog = Dog();
        dog.transform.localPosition = new Vector3(0, 0, 5);
        var move = dog.gameObject.AddComponent<ModelRandomMove>();
        move.MoveDuration = 1;
        move.MinRandomX = 2;
        move.MaxRandomX = 3;
        move.MinRandomY = move.MaxRandomY = 0;
        move.MinRandomZ = move.MaxRandomZ = 5;
        move.ForwardUp = -1; // upside down along the path
        Host.RunFrames(1);

        Host.MouseUp(dog.gameObject);
        Host.RunSeconds(0.3f); // half the path: OutQuad
        // ForwardUp -1 keeps the dog's up axis pointing down while it travels.
        Near(-1, (dog.transform.localRotation * Vector3.up).y);
        Vector3 p = dog.transform.localPosition;
        Assert.True(p.x > 1, "x " + p.x);
        Near(0, p.y);
        Near(5, p.z);
        Host.RunSeconds(0.8f);
        // After the one-second path plus margin, the dog is back at its start position and
        // BaseRotation.
        Assert.Equal(new Vector3(0, 0, 5), dog.transform.localPosition);
        Assert.Equal(dog.BaseRotation, dog.transform.localRotation);

        move.IsLoop = true;
        Host.MouseUp(dog.gameObject);
        Host.RunSeconds(1.3f);
        Assert.True(dog.transform.localPosition.x > 1);

        dog.gameObject.SetActive(false);
        // Disabling leaves the dog at the local origin rather than its earlier (0, 0, 5). With
        // RandomMoveOnEnable it still sits there 0.9 s after enabling and is moving by 1.3 s.
        Assert.Equal(Vector3.zero, dog.transform.localPosition);
        move.RandomMoveOnEnable = true;
        dog.gameObject.SetActive(true);
        Host.RunSeconds(0.9f);
        Assert.Equal(Vector3.zero, dog.transform.localPosition);
        Host.RunSeconds(0.4f);
        Assert.True(dog.transform.localPosition.x > 1);
    }

    [Fact]
    public void SwipeAndPinchActionsTurnAndScaleTheShownOrSelectedModel()
    {
        Host.Reset();
        Input();
        Scene.Make("Managers", null, typeof(FaYinManager), typeof(SoundManager), typeof(MyTrackableEventManager));
        var main = Scene.Make("Main");
        main.SetActive(false);
        var tracking = Scene.Make("Tracking", main.transform);
        Scene.Make("Dog", tracking.transform, typeof(GameState));
        var cube = Scene.Make("Cube").transform;
        var spin = Scene.Make("Spin", tracking.transform, typeof(GameState)).AddComponent<SwipeToRotateAction>();
        spin.targetTransform = cube;
        var turns = new[] { new RotateConfig { direction = D.Right, eulerAngles = new Vector3(0, 30, 0) } };
        spin.rotateConfigs = new[] { turns[0], turns[0], new RotateConfig { direction = D.Left, eulerAngles = new Vector3(0, 5, 0) } };
        tracking.AddComponent<GameStateUnique>();
        tracking.AddComponent<GameStateMediator>();
        main.AddComponent<GameState>();
        main.SetActive(true);
        var models = Scene.Make("Models");
        var dog = Scene.Make("Dog", models.transform).transform;
        dog.gameObject.SetActive(false);
        models.AddComponent<ModelManager>();
        models.AddComponent<ModelSwipeToRotate>().rotateConfigs = turns;
        models.AddComponent<ModelPinchToScale>();
        var multi = Scene.Make("Multi", null, typeof(MultiModelManager));
        multi.AddComponent<MultiModelSwipeToRotate>().rotateConfigs = turns;
        multi.AddComponent<MultiModelPinchToScale>();
        var cat = Scene.Make("Cat").transform;
        Host.RunFrames(1);

        Swipe(D.Right);
        Pinch(50);
        Host.RunSeconds(1);
        // Before Spin is entered, no swipe or pinch moves the cube, the hidden Dog or the
        // unselected Cat, and nothing throws.
        Assert.Equal(Quaternion.identity, cube.localRotation); // Spin not entered
        Assert.Equal(Vector3.one, dog.localScale);
        Assert.Equal(Vector3.one, cat.localScale);
        Assert.DoesNotContain(Host.Log, l => l.Contains("Exception"));

        GameStateHelper.ChangeGameState("Tracking/Spin");
        Swipe(D.Right);
        // Both right-turn configs apply, 30 + 30, while the Left config is skipped.
        Near(60, cube.localEulerAngles.y);
        GameStateHelper.ChangeGameState("Tracking/Dog");
        multi.GetComponent<MultiModelManager>().CurrentSelectTransform = cat;
        Swipe(D.Right);
        Near(60, cube.localEulerAngles.y);
        // Entering Tracking/Dog leaves Spin, so the cube keeps 60. The single 30 degree config
        // turns the Dog under Models and the selected Cat.
        Near(30, dog.localEulerAngles.y);
        Near(30, cat.localEulerAngles.y);

        Pinch(50);
        Host.RunFrames(1);
        float s = dog.localScale.x;
        Assert.InRange(s, 1.01f, 1.2f); // eases toward 1.5
        Pinch(50);
        Host.RunFrames(1);
        Assert.InRange(dog.localScale.x, s, 1.5f);
        Host.RunSeconds(3);
        // The second pinch arrives while the scale is still s, so the target becomes s x 1.5
        // rather than 1.5, and the scale settles there.
        Near(s * 1.5f, dog.localScale.x);
        Assert.Equal(dog.localScale, cat.localScale);
    }
}
