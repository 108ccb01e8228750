/*
 * Tests the game-state tree: how states register under a root and resolve absolute and relative
 * paths, and how Unique, serial and task states choose the child that is entered. It also covers
 * switch actions that move on a timer, animation end, gesture, click, key or matched frame. Each
 * test builds a tree with Root and S, wakes it with Wake, then drives GameStateHelper and Host.
 * The constructor hooks the static enter and leave notifications to write +name and -name into
 * trace. Trace returns what has gathered and empties it, so each assert sees only events since the
 * previous call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

// Jobs 6-8: the game-state tree, serial states and tasks, state switches. The trace is what GameStateHelper notified.
public class GameStateTests
{
    readonly List<string> trace = new List<string>();

    public GameStateTests()
    {
        Host.Reset();
        GameStateHelper.OnEnterStateNotify += s => trace.Add("+" + s.GetFullStateName());
        GameStateHelper.OnLeaveStateNotify += s => trace.Add("-" + s.GetFullStateName());
    }

    string Trace() { string t = string.Join(" ", trace); trace.Clear(); return t; }

    // A root as a scene holds it: built inactive, so each GameState wakes with its children in place.
    static GameObject Root<T>() where T : GameState
    {
        GameObject go = Scene.Make("Main");
        go.SetActive(false);
        go.AddComponent<T>();
        // isAutoEnter makes the root enter itself on waking, which is why traces begin with +Main.
        go.AddComponent<GameStateMediator>().isAutoEnter = true;
        return go;
    }

    /// <summary>
    /// Called only after the whole tree, switches included, is built, since the states wake
    /// together.
    /// </summary>
    static void Wake(GameObject root) { root.SetActive(true); Host.RunFrames(1); }

    static GameObject S(GameObject parent, string name, Type state = null, params Type[] actions)
    {
        // With no state type given, the object gets a plain GameState, always placed before its
        // actions.
        return Scene.Make(name, parent.transform, new[] { state ?? typeof(GameState) }.Concat(actions).ToArray());
    }

    static T Switch<T>(GameObject parent, string name, params string[] to) where T : EnterGameStateAction
    {
        // The switch's own state is a plain GameState child; relative targets such as ../Anim are
        // taken from that state.
        T a = S(parent, name).AddComponent<T>();
        a.GameStateNames = to;
        return a;
    }

    [Fact]
    public void TreeRegistersResolvesPathsAndNotifies()
    {
        GameObject main = Root<GameState>();
        var onRoot = main.AddComponent<GameStateAction>();
        GameObject a = S(main, "A", typeof(GameStateUnique));
        var onB = S(a, "B", null, typeof(GameStateAction), typeof(GameStateAction)).GetComponents<GameStateAction>();
        // With the second action disabled, entering B activates only the first.
        onB[1].enabled = false;
        GameState c = S(a, "C").GetComponent<GameState>();
        GameObject t = Scene.Make("Trigger", null, typeof(GameStateAction), typeof(GameStateTrigger));
        t.GetComponent<GameStateTrigger>().TrackerGameStateName = "A/B";
        // Even with an empty Actions list, the trigger drives the GameStateAction on its own
        // object, turning it on while A/B is entered and off when A/B is left.
        t.GetComponent<GameStateTrigger>().Actions = new GameStateAction[0]; // a scene's empty list
        Wake(main);
        Assert.True(onRoot.Active);

        GameStateHelper.ChangeGameState("/Main/A/B");
        Assert.True(onB[0].Active && !onB[1].Active && t.GetComponent<GameStateAction>().Active);
        GameStateHelper.ChangeGameState("Main/A/C");
        // Leading slash or not, both forms resolve from the root; ../B is resolved from C.
        GameStateHelper.ChangeGameState(c, "../B");
        GameStateHelper.ChangeGameState("Main/A/B"); // the same child again: refused
        a.GetComponent<GameStateUnique>().CanReEnter = true;
        GameStateHelper.ChangeGameState("Main/A/B");
        a.GetComponent<GameState>().Leave();
        // C replaces B under the Unique A, and ../B brings B back. The refused repeat adds
        // nothing, while the allowed one adds -A/B +A/B. Entering A's child never notifies +A, and
        // leaving A notifies -A before its child's -A/B.
        Assert.Equal("+Main +A/B -A/B +A/C -A/C +A/B -A/B +A/B -A -A/B", Trace());
        Assert.False(onB[0].Active || t.GetComponent<GameStateAction>().Active);
        var triggered = t.GetComponent<GameStateAction>();
        UnityEngine.Object.Destroy(t); // a destroyed trigger hears no more
        Host.RunFrames(1);
        GameStateHelper.ChangeGameState("/Main/A/B");
        Assert.False(triggered.Active);
        Trace();

        Assert.Same(c, GameStateHelper.GetGameState("Main/A/C"));
        Assert.Null(GameStateHelper.GetGameState("/Main/A/X"));
        // An unknown path gives null and a warning that names only the missing last segment.
        Assert.Contains("Warning: Not Find GameState:X", Host.Log);
    }

    [Fact]
    public void FinishedTasksMoveASerialStateOn()
    {
        GameObject main = Root<GameState>();
        GameObject steps = S(main, "Steps", typeof(GameStateSerialUnique));
        // State 1 counts as finished only when both of its action tasks have called Finish.
        var one = S(steps, "1", typeof(GameStateTask), typeof(GameStateActionTask), typeof(GameStateActionTask)).GetComponents<GameStateActionTask>();
        GameObject two = S(steps, "2", typeof(GameStateTask));
        var parts = new[] { S(two, "a", typeof(GameStateTask)), S(two, "b", typeof(GameStateTask)) };
        S(steps, "3", typeof(GameStateTask));
        Wake(main);
        var serial = steps.GetComponent<GameStateSerialUnique>();
        // After InitGameState the trace shows Steps/1 entered under the serial state.
        serial.InitGameState();
        one[0].Finish();
        Assert.Equal("+Main +Steps/1", Trace()); // one action task still running
        one[1].Finish();
        parts[0].GetComponent<GameStateTask>().Finish();
        Assert.Equal("-Steps/1 +Steps/2", Trace()); // one child task still running
        parts[1].GetComponent<GameStateTask>().Finish();
        Assert.Equal("-Steps/2 +Steps/3", Trace());
        // Finishing both task children also marks their parent 2 finished.
        Assert.True(two.GetComponent<GameStateTask>().IsFinish);

        // Stepping back from 3 to 2 and then to 1 clears the finished flags of 2 and of 1's action
        // tasks.
        serial.PrevGameState();
        serial.PrevGameState();
        Assert.False(two.GetComponent<GameStateTask>().IsFinish || one[0].IsFinish || one[1].IsFinish);
    }

    [Fact]
    public void SerialGoesInNameOrderWithAndWithoutLoop()
    {
        GameObject main = Root<GameState>();
        GameObject steps = S(main, "S", typeof(GameStateSerialUnique));
        // Children are created b, c, a, but the serial order follows names, as the trace shows.
        foreach (string n in new[] { "b", "c", "a" }) S(steps, n);
        Wake(main);
        Trace();
        var s = steps.GetComponent<GameStateSerialUnique>();
        s.NextGameState(); s.NextGameState(); s.NextGameState(); s.NextGameState();
        s.CurrentGameState();
        s.PrevGameState();
        s.ResetGameState();
        s.NextGameState();
        Assert.Equal("+S/a -S/a +S/b -S/b +S/c -S/c +S/a -S/a +S/a", Trace());
        s.Loop = true;
        // With Loop on, starting from a: Next gives b and Prev gives a. Prev then wraps to c and
        // Next wraps back to a. RePlay enters a again without a leave, which is the final +S/a.
        s.NextGameState(); s.PrevGameState(); s.PrevGameState(); s.NextGameState();
        Assert.True(s.CanRePlay()); // the first child
        s.RePlay();
        Assert.Equal("-S/a +S/b -S/b +S/a -S/a +S/c -S/c +S/a +S/a", Trace());
    }

    [Fact]
    public void SwitchesOnTimeAnimationKeysGesturesClicksAndMatchingFrames()
    {
        // A Unique root keeps one child at a time, so each switch appears as a -X +Y pair.
        GameObject main = Root<GameStateUnique>();
        main.AddComponent<EnterGameStateAction>().GameStateNames = new[] { "Idle" };
        S(main, "Idle");
        S(S(main, "Marks"), "Left");
        GameObject card = Scene.Make("Card", null, typeof(MouseEventChangeState));
        // The card is outside the tree; the Host.MouseUp on it below is what moves Idle to Wait.
        card.GetComponent<MouseEventChangeState>().MouseDownGameState = "/Main/Wait";
        var wait = Switch<WaitTimeToGameStateAction>(main, "Wait", "../Anim");
        wait.delayTime = 1;
        // Leaving Wait also enters /Main/Marks/Left, which the trace shows between -Wait and
        // +Anim.
        wait.gameObject.AddComponent<EnterGameStateWhenExitAction>().GameStateNames = new[] { "/Main/Marks/Left" };
        GameObject model = Scene.Make("Model", null, typeof(Animation), typeof(MeshRenderer));
        model.transform.position = new Vector3(3, 0, 10);
        model.GetComponent<Animation>().clip = new AnimationClip("spin", 0.5f);
        Switch<PlayAnimationAction>(main, "Anim", "../Tap").TargetAnimation = model.GetComponent<Animation>();
        Switch<TapChangeGameStateAction>(main, "Tap", "../Swipe");
        Switch<SwipeChangeGameStateAction>(main, "Swipe", "../Double").Direction = FingerGestures.SwipeDirection.Left;
        Switch<DoubleTapChangeGameStateAction>(main, "Double", "../Button");
        var ui = Switch<UIChangeStateAction>(main, "Button", "../Trigger");
        ui.TargetButton = Scene.Make("Btn", null, typeof(Button)).GetComponent<Button>();
        ui.ListenerOnlyEnter = true;
        GameObject panel = Scene.Make("Panel");
        Switch<UIChangeStateOnTrigger>(main, "Trigger", "../Click").targetEventTriggerGO = panel;
        S(main, "Click");
        GameObject go = Scene.Make("Go", null, typeof(UIChangeStateOnClick)); // a UI object, not a state
        go.GetComponent<UIChangeStateOnClick>().GameStateNames = new[] { "/Main/Match" };
        var match = Switch<MatchingUV>(main, "Match", "../Exit");
        match.TargetRendererObject = model;
        Scene.Make("Camera", null, typeof(Camera)).tag = "MainCamera";
        match.UICanvas = Scene.Make("Canvas", null, typeof(Canvas)).GetComponent<Canvas>();
        match.FrameRect = (RectTransform)Scene.Make("Frame", match.UICanvas.transform, typeof(RectTransform)).transform;
        match.FrameRect.sizeDelta = new Vector2(66, 66); // the model's screen box at (0, 0, 10)
        match.FrameRect.localPosition = new Vector3(640, 360);
        Switch<WaitExitAction>(main, "Exit", "../Pre");
        Switch<PreExitAction>(main, "Pre", "../End").DelayTime = 0.5f;
        S(main, "End");
        GameObject gestures = Scene.Make("Gestures", null, typeof(InteractionManager), typeof(InputHelper));
        Wake(main);

        Host.MouseUp(card);
        // At 0.9 s the one-second wait hasn't fired; by 1.4 s Anim is entered but its 0.5 s clip
        // is still running.
        Host.RunSeconds(0.9f);
        Assert.Equal("+Wait", trace.Last());
        Host.RunSeconds(0.5f);
        Assert.Equal("+Anim", trace.Last()); // still playing
        // Runs frames only until Anim hands over to Tap, up to nine.
        for (int i = 0; i < 9 && trace.Last() == "+Anim"; i++) Host.RunFrames(1);
        gestures.GetComponent<TapRecognizer>().Raise(new TapGesture()); // within 0.1 s of entering
        Assert.Equal("+Tap", trace.Last());
        Host.RunSeconds(0.2f);
        // After 0.2 s in Tap, a tap moves on to Swipe. The right swipe that follows is ignored,
        // since Swipe waits for Left.
        gestures.GetComponent<TapRecognizer>().Raise(new TapGesture());
        gestures.GetComponent<SwipeRecognizer>().Raise(new SwipeGesture { Direction = FingerGestures.SwipeDirection.Right });
        Assert.Equal("+Swipe", trace.Last());
        gestures.GetComponent<SwipeRecognizer>().Raise(new SwipeGesture { Direction = FingerGestures.SwipeDirection.Left });
        gestures.GetComponent<TapRecognizer>().Raise(new TapGesture { Taps = 2 });
        Host.Click(ui.TargetButton.gameObject);
        Host.Click(panel);
        Host.Click(go);
        Host.RunFrames(3);
        // The model at (3, 0, 10) falls outside the frame; moving it to (0, 0, 10) lets the next
        // frame match and leave for Exit.
        Assert.Equal("+Match", trace.Last()); // the frame isn't matched yet
        model.transform.position = new Vector3(0, 0, 10);
        Host.RunFrames(1);
        // Escape in Exit moves to Pre, and Pre reaches End within the 0.6 s run after its 0.5 s
        // delay; no quit is requested on the way.
        Host.HoldKey(KeyCode.Escape, true);
        Host.RunSeconds(0.2f);
        Host.HoldKey(KeyCode.Escape, false);
        Host.RunSeconds(0.6f);
        Assert.Equal("+Main +Idle -Idle +Wait -Wait +Marks/Left +Anim -Anim +Tap -Tap +Swipe -Swipe +Double -Double +Button"
            + " -Button +Trigger -Trigger +Click -Click +Match -Match +Exit -Exit +Pre -Pre +End", Trace());
        Assert.False(Host.QuitRequested);
    }

    [Fact]
    public void LeavingStopsTheWaitAndTheListeners_WithoutListenerOnlyEnterEnteringSwitches()
    {
        GameObject main = Root<GameStateUnique>();
        Switch<WaitTimeToGameStateAction>(main, "W", "/Main/T").delayTime = 1;
        var btn = Scene.Make("Btn", null, typeof(Button));
        var ui = Switch<UIChangeStateAction>(main, "B", "/Main/T");
        ui.TargetButton = btn.GetComponent<Button>();
        ui.ListenerOnlyEnter = true;
        GameObject panel = Scene.Make("Panel");
        Switch<UIChangeStateOnTrigger>(main, "G", "/Main/T").targetEventTriggerGO = panel;
        Switch<UIChangeStateAction>(main, "N", "/Main/T");
        S(main, "O"); S(main, "T");
        Wake(main);
        // W, B and G are each entered and left at once for O. Neither the 1.5 s that follows nor
        // the clicks reach T, because leaving stops the timer and the listeners.
        foreach (string s in new[] { "W", "B", "G" }) { GameStateHelper.ChangeGameState("Main/" + s); GameStateHelper.ChangeGameState("Main/O"); }
        Host.RunSeconds(1.5f);
        Host.Click(btn);
        Host.Click(panel);
        Assert.DoesNotContain("+T", trace);
        // N has no button and leaves ListenerOnlyEnter unset, so merely entering it switches on to
        // T.
        GameStateHelper.ChangeGameState("Main/N");
        Assert.Equal("+T", trace.Last());
    }

    [Fact]
    public void EscapeQuitsFromPreExitBehindTheRepeatGuard()
    {
        GameObject main = Root<GameStateUnique>();
        // The 10 s delay keeps Pre from reaching End during the test, leaving only the quit path.
        Switch<PreExitAction>(main, "Pre", "../End").DelayTime = 10;
        S(main, "End");
        Scene.Make("Input", null, typeof(InputHelper));
        Wake(main);
        GameStateHelper.ChangeGameState("Main/Pre");
        Host.RunFrames(1);
        Host.HoldKey(KeyCode.Escape, true);
        Host.RunFrames(1);
        bool early = Host.QuitRequested; // within 0.15 s of the last check
        // Still held four frames later, Escape passes the guard and requests a quit.
        Host.RunFrames(4);
        Host.HoldKey(KeyCode.Escape, false);
        Assert.True(!early && Host.QuitRequested);
        Assert.DoesNotContain("+End", trace);
    }
}
