// Jobs 11 (AR tracking) and 12 (Vuforia camera controls) on the Vuforia stand-in, with the shipped data set.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using UnityEngine;
using Image = UnityEngine.UI.Image;
using Vuforia;
using Xunit;

public class TrackingTests
{
    /// <summary>
    /// CallerFilePath supplies this source file's own path when it is compiled, so the project
    /// folders can be found relative to it.
    /// </summary>
    static string Here([CallerFilePath] string file = "") { return file; }

    // The AR scene: Main (auto-enters Tracking, can re-enter it) / Tracking / Apple (NoNeedActivate) and the
    // given states, Main / Menu (cleans the targets); the AR camera; the image targets of QCAR/Cards.xml.
    static MyTrackableEventManager ArScene(params string[] states)
    {
        // Points streaming assets at ../Assets/StreamingAssets next to the tests folder, where
        // QCAR/Cards.xml is read from.
        Application.streamingAssetsPath = Path.Combine(Path.GetDirectoryName(Here()), "..", "Assets", "StreamingAssets");
        var main = new GameObject("Main");
        main.SetActive(false);
        // Main enters by itself and then enters Tracking through its action; CanReEnter lets
        // Tracking be entered again after a card is lost.
        main.AddComponent<GameStateMediator>().isAutoEnter = true;
        main.AddComponent<GameStateUnique>().CanReEnter = true;
        main.AddComponent<EnterGameStateAction>().GameStateNames = new[] { "Tracking" };
        // Menu carries the clean action, which the sync test expects to empty every target when
        // Menu is entered.
        Scene.Make("Menu", main.transform, typeof(GameState), typeof(MyTrackableCleanAction));
        var tracking = Scene.Make("Tracking", main.transform, typeof(GameStateUnique), typeof(MyTrackableEnableAction));
        // Apple carries NoNeedActivate, so finding its card enters its state without the
        // activation check.
        Scene.Make("Apple", tracking.transform, typeof(GameState), typeof(NoNeedActivate));
        foreach (string s in states) Scene.Make(s, tracking.transform, typeof(GameState));
        main.SetActive(true);
        var camParent = new GameObject("ARCameraParent");
        var cam = Scene.Make("ARCamera", camParent.transform, typeof(QCARBehaviour));
        var targets = new GameObject("ImageTargets").AddComponent<ImageTargetManager>();
        targets.dataSetPath = "QCAR/Cards.xml";
        targets.startExtendedTracking = true;
        var m = new GameObject("Tracker").AddComponent<MyTrackableEventManager>();
        m.TrackingParentStateName = "/Main/Tracking";
        m.ARCameraParent = camParent.transform;
        m.ARCameraChild = cam.transform;
        // Two frames let the mediator enter its states and the data set load.
        Host.RunFrames(2);
        return m;
    }

    static TrackableBehaviour Card(string name)
    {
        // Looks up a card's handler by name through the manager singleton.
        return UnitySingleton<MyTrackableEventManager>.Instance.GetTrackableHandler(name).GetComponent<TrackableBehaviour>();
    }

    /// <summary>
    /// State paths are given relative to /Main.
    /// </summary>
    static bool Active(string state) { return GameStateHelper.GetGameState("/Main/" + state).Active; }

    [Fact]
    public void ArTracking_LoadsTheDataSet_AndTurnsFoundAndLostCardsIntoStates()
    {
        Host.Reset();
        var m = ArScene("MiDan", "NoActivate", "Other");
        var found = new List<string>();
        var lost = new List<string>();
        int resets = 0;
        m.OnTrackingFoundAction += t => found.Add(t.TrackableName);
        m.OnTrackingLostAction += t => lost.Add(t.TrackableName);
        m.OnResetTracking += () => resets++;

        Assert.Single(TrackerManager.Instance.GetTracker<ObjectTracker>().ActiveDataSets);
        Transform targets = Object.FindObjectOfType<ImageTargetManager>().transform;
        // The targets from the XML become children of ImageTargets in the order Apple, MiDan.
        Assert.Equal(new[] { "Apple", "MiDan" }, targets.Cast<Transform>().Select(t => t.name));
        TrackableBehaviour apple = Card("Apple"), miDan = Card("MiDan");
        Assert.Equal(targets, miDan.transform.parent);
        Assert.True(miDan.GetComponent<TurnOffBehaviour>() != null);
        Assert.True(((ImageTarget)miDan.Trackable).ExtendedTracking);
        // Continuous autofocus is expected by default.
        Assert.Equal(CameraDevice.FocusMode.FOCUS_MODE_CONTINUOUSAUTO, CameraDevice.Instance.Focus);

        apple.SetStatus(TrackableBehaviour.Status.TRACKED);
        Assert.True(Active("Tracking/Apple"));
        // IsAutoLost is set after a card is found.
        Assert.True(m.IsAutoLost);

        // MiDan's state lacks NoNeedActivate and the licence server refuses: NoActivate, no found event.
        miDan.SetStatus(TrackableBehaviour.Status.DETECTED);
        Assert.True(Active("Tracking/NoActivate"));
        Assert.False(Active("Tracking/Apple") || Active("Tracking/MiDan"));
        Assert.Equal(new[] { "Apple" }, found);

        miDan.SetStatus(TrackableBehaviour.Status.NOT_FOUND);
        Assert.Equal(new[] { "MiDan" }, lost);
        // The loss raises one reset, and the state goes back to plain Tracking.
        Assert.Equal(1, resets);
        Assert.True(Active("Tracking"));
        Assert.False(Active("Tracking/NoActivate"));
    }

    [Fact]
    public void CardWithoutState_GoesToOther_AndCardsAreIgnoredWhileTrackingIsOff()
    {
        Host.Reset();
        ArScene("NoActivate", "Other");
        // EXTENDED_TRACKED counts as found; MiDan has no state here, so Other is entered.
        Card("MiDan").SetStatus(TrackableBehaviour.Status.EXTENDED_TRACKED);
        Assert.True(Active("Tracking/Other"));

        // Once Menu has left Tracking, found cards no longer change state.
        GameStateHelper.ChangeGameState("/Main/Menu");
        Card("Apple").SetStatus(TrackableBehaviour.Status.TRACKED);
        Assert.False(Active("Tracking/Apple"));
    }

    [Fact]
    public void FocusFallsBackToTriggerAuto_AndIsSetAgainOnResume()
    {
        Host.Reset();
        // Continuous focus is refused, so trigger autofocus is expected instead.
        CameraDevice.Instance.RefusedFocusModes.Add(CameraDevice.FocusMode.FOCUS_MODE_CONTINUOUSAUTO);
        ArScene();
        Assert.Equal(CameraDevice.FocusMode.FOCUS_MODE_TRIGGERAUTO, CameraDevice.Instance.Focus);

        CameraDevice.Instance.RefusedFocusModes.Clear();
        // The refusal is cleared, but pausing keeps the old mode; only resuming applies continuous
        // focus again.
        Host.Pause(true);
        Assert.Equal(CameraDevice.FocusMode.FOCUS_MODE_TRIGGERAUTO, CameraDevice.Instance.Focus);
        Host.Pause(false);
        Assert.Equal(CameraDevice.FocusMode.FOCUS_MODE_CONTINUOUSAUTO, CameraDevice.Instance.Focus);
    }

    [Fact]
    public void FreezeButton_KeepsTheCardWhenLost_AndTurnsBackWhenAFoundCardResumesAutoLost()
    {
        Host.Reset();
        var m = ArScene("NoActivate", "Other");
        // The Image receives the freeze and unfreeze sprites.
        var button = Scene.Make("Freeze", null, typeof(Image), typeof(QCARCameraFreeze));
        var freeze = button.GetComponent<QCARCameraFreeze>();
        freeze.FreezeSprite = Sprite.Create(null, new Rect(), Vector2.zero);
        freeze.UnFreezeSprite = Sprite.Create(null, new Rect(), Vector2.zero);
        Host.RunFrames(1);
        Card("Apple").SetStatus(TrackableBehaviour.Status.TRACKED);

        // The first click freezes: it shows FreezeSprite, detaches the camera child to the root,
        // and a lost card keeps its state.
        Host.Click(button);
        Assert.Equal(freeze.FreezeSprite, button.GetComponent<Image>().sprite);
        Assert.Null(m.ARCameraChild.parent);
        Card("Apple").SetStatus(TrackableBehaviour.Status.NOT_FOUND);
        Assert.True(Active("Tracking/Apple"));

        // The camera is moved while frozen; unfreezing re-parents it and zeros its local position.
        m.ARCameraChild.localPosition = new Vector3(1, 2, 3);
        Host.Click(button);
        Assert.Equal(freeze.UnFreezeSprite, button.GetComponent<Image>().sprite);
        Assert.Equal(m.ARCameraParent, m.ARCameraChild.parent);
        Assert.Equal(Vector3.zero, m.ARCameraChild.localPosition);
        Host.RunSeconds(0.2f); // the loss while frozen is reset once auto-lost is back
        Assert.False(Active("Tracking/Apple"));
        Assert.True(Active("Tracking"));

        // The camera is frozen again, then a card is found: a frame later the camera is expected
        // back to unfrozen.
        Host.Click(button);
        Card("Apple").SetStatus(TrackableBehaviour.Status.TRACKED);
        Host.RunFrames(1);
        Assert.Equal(freeze.UnFreezeSprite, button.GetComponent<Image>().sprite);
        Assert.Equal(m.ARCameraParent, m.ARCameraChild.parent);
    }

    /// <summary>
    /// Built inactive so the target name and flag are set before the component wakes.
    /// </summary>
    static Transform Sync(string imageTargetName, bool getActiveTracking)
    {
        var go = new GameObject("Content");
        go.SetActive(false);
        var sync = go.AddComponent<SyncARCameraTranform>();
        sync.ImageTargetName = imageTargetName;
        sync.GetActiveTracking = getActiveTracking;
        go.SetActive(true);
        return go.transform;
    }

    [Fact]
    public void SyncARCameraTranform_ParentsUnderItsTarget_AndCleanEmptiesEveryTarget()
    {
        Host.Reset();
        ArScene("NoActivate", "Other");
        Card("Apple").SetStatus(TrackableBehaviour.Status.TRACKED);
        Assert.Equal(Card("MiDan").transform, Sync("MiDan", false).parent);
        // With an empty name and GetActiveTracking on, content goes under the card being tracked,
        // Apple.
        Assert.Equal(Card("Apple").transform, Sync("", true).parent);
        Sync("MiDan", false); // a second child: Clean must not skip it

        GameStateHelper.ChangeGameState("/Main/Menu");
        // Entering Menu leaves both cards with no children.
        Assert.Equal(0, Card("Apple").transform.childCount + Card("MiDan").transform.childCount);
    }

    [Fact]
    public void CameraControls_FreezeRestartFlashAndSwapReachVuforia()
    {
        Host.Reset();
        var root = new GameObject("Cam");
        root.SetActive(false);
        root.AddComponent<GameStateMediator>();
        root.AddComponent<GameStateUnique>();
        Scene.Make("Freeze", root.transform, typeof(GameState), typeof(QCARCameraFreezeAction));
        Scene.Make("Restart", root.transform, typeof(GameState), typeof(QCARCameraRestartAction));
        Scene.Make("Flash", root.transform, typeof(GameState), typeof(QCARCameraFlashSetAction))
            .GetComponent<QCARCameraFlashSetAction>().IsOpen = true;
        root.SetActive(true);
        // The camera manager is created after the state tree and before the first frame.
        new GameObject("QCARCamera").AddComponent<QCARCameraManager>();
        var swap = Scene.Make("Swap", null, typeof(QCARCameraSwap));
        Host.RunFrames(1);

        GameStateHelper.ChangeGameState("/Cam/Freeze");
        // Freeze pauses the renderer and sets timeScale to 0; Restart undoes both.
        Assert.True(QCARRenderer.Instance.IsPaused);
        Assert.Equal(0, Time.timeScale);
        GameStateHelper.ChangeGameState("/Cam/Restart");
        Assert.False(QCARRenderer.Instance.IsPaused);
        Assert.Equal(1, Time.timeScale);
        QCARManager q = QCARManager.Instance;
        // Restart is expected to deinit once, init once, and end initialized.
        Assert.Equal((1, 1, true), (q.DeinitCount, q.InitCount, q.Initialized));
        GameStateHelper.ChangeGameState("/Cam/Flash");
        Assert.True(CameraDevice.Instance.TorchOn);

        CameraDevice d = CameraDevice.Instance;
        Host.Click(swap);
        // Swap turns to the front camera and leaves it initialized and started; a second click
        // returns to the back camera.
        Assert.Equal((CameraDevice.CameraDirection.CAMERA_FRONT, true, true), (d.Direction, d.IsInitialized, d.IsStarted));
        Host.Click(swap);
        Assert.Equal(CameraDevice.CameraDirection.CAMERA_BACK, d.Direction);
    }
}
