/*
 * Tests that a tracked card's camera image is copied onto its model's texture, and how the state
 * machine moves between Tracking, Drawing and Photo states around that copy. The constructor
 * builds one scene for each test: a painted 400 x 400 screen, an AR camera looking down at the
 * card, the managers, the card and its model, and a state tree under Main. That tree is built
 * inactive and then woken for one frame. Tests call Found to mark the card tracked and run frames
 * or seconds on Host. They then read two records: the entered list, filled by the static enter
 * notification, and Captures, which counts log lines.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Vuforia;
using Xunit;

// Job 16: colouring a model from the camera image.
public class ColouringTests : IDisposable
{
    /// <summary>
    /// Holds state names in entry order; the asserts expect them relative to the root, such as
    /// Tracking/Cat for /Main/Tracking/Cat.
    /// </summary>
    readonly List<string> entered = new List<string>();
    ImageTargetBehaviour target;
    TextureObject model;
    PicTextureObjectAction catAction;
    PicTextureResetAction reset;
    GameState tracking, photo;
    GameObject resetButton;

    // The AR camera 1 unit above the 1 x 0.5 card "Cat" at the origin, a 400 x 400 screen painted r = x/400, g = y/400,
    // and the states: Main/Tracking/Cat (colours the model), Main/Drawing/Cat, Main/Photo (PicTextureAction).
    public ColouringTests()
    {
        // The enter handler is added to a static event, so Dispose must remove it again; otherwise
        // later tests' entries would keep landing in this instance's list.
        Host.Reset();
        GameStateHelper.OnEnterStateNotify += Entered;
        Screen.width = Screen.height = 400;
        Host.PaintScreen((x, y) => new Color(x / 400f, y / 400f, 0.5f));
        var cam = Scene.Make("ARCamera", null, typeof(Camera), typeof(QCARBehaviour));
        cam.tag = "MainCamera";
        // With the camera 1 unit up, turned to face down, and a 90 degree field of view, the
        // visible ground is 2 units across 400 pixels, 200 pixels a unit. The 1 x 0.5 card
        // therefore covers x 100..300 and y 150..250, as AssertColoured expects.
        cam.transform.position = new Vector3(0, 1, 0);
        cam.transform.rotation = Quaternion.Euler(90, 0, 0);
        cam.GetComponent<Camera>().fieldOfView = 90;
        // All managers share one object; tests reach them through UnitySingleton<...>.Instance.
        var m = Scene.Make("Managers", null, typeof(TextureObjectManager), typeof(PicTextureObjectManager), typeof(TargetTexture),
            typeof(PicTextureHelper), typeof(MyTrackableEventManager));
        var tm = m.GetComponent<MyTrackableEventManager>();
        tm.TrackingParentStateName = "/Main/Tracking";
        tm.IsTracking = tm.IsAutoLost = true;
        resetButton = Scene.Make("ResetAll", null, typeof(PicTextureResetAllOnClick));
        target = Scene.Make("Cat", null, typeof(ImageTargetBehaviour), typeof(MyTrackableEventHandler)).GetComponent<ImageTargetBehaviour>();
        target.TrackableName = "Cat";
        target.Trackable = new ImageTarget { Name = "Cat", Size = new Vector2(1, 0.5f) };
        model = Scene.Make("CatModel", target.transform, typeof(MeshRenderer), typeof(TextureObject)).GetComponent<TextureObject>();
        model.renderer.material = new Material();
        model.m_ImageTarget = target.gameObject;

        // Main stays inactive until every child state exists, so its GameState and mediator wake
        // with the whole tree in place.
        var main = new GameObject("Main");
        main.SetActive(false);
        tracking = State("Tracking", main, typeof(PicTextureResetAction));
        reset = tracking.GetComponent<PicTextureResetAction>();
        // Only this Cat carries the colouring action; the Cat under Drawing is plain, so entering
        // it just records Drawing/Cat.
        catAction = State("Cat", tracking.gameObject, typeof(NoNeedActivate), typeof(PicTextureObjectAction)).GetComponent<PicTextureObjectAction>();
        catAction.textureObject = model;
        State("Cat", State("Drawing", main).gameObject);
        photo = State("Photo", main, typeof(PicTextureAction));
        var pic = photo.GetComponent<PicTextureAction>();
        pic.imageTargetBehaviour = target;
        pic.targetMaterial = model.renderer;
        // ../Drawing is resolved from Photo, so after colouring the action goes to /Main/Drawing,
        // recorded as Drawing.
        pic.GameStateNames = new[] { "../Drawing" };
        main.AddComponent<GameState>();
        main.AddComponent<GameStateMediator>();
        main.SetActive(true);
        Host.RunFrames(1);
    }

    /// <summary>
    /// xUnit builds a new instance for each test and disposes it afterwards, which unhooks this
    /// instance's handler.
    /// </summary>
    public void Dispose() { GameStateHelper.OnEnterStateNotify -= Entered; }

    void Entered(GameState s) { entered.Add(s.GetFullStateName()); }

    static GameState State(string name, GameObject parent, params Type[] actions)
    {
        // Prepend puts GameState first, so each state object gets its GameState before its action
        // components.
        return Scene.Make(name, parent.transform, actions.Prepend(typeof(GameState)).ToArray()).GetComponent<GameState>();
    }

    void Found() { target.SetStatus(TrackableBehaviour.Status.TRACKED); }

    /// <summary>
    /// Each camera capture for Cat logs one InitTargetTexture:Cat line, so the count accumulates
    /// across a test.
    /// </summary>
    static int Captures() { return Host.Log.Count(l => l.Contains("InitTargetTexture:Cat")); }

    // The card spans screen x 100..300 and y 150..250, so texel (j, i) is r = 0.25 + j/1024, g = 0.375 + i/2048 (bilinear).
    static void AssertColoured(Texture texture)
    {
        var t = (Texture2D)texture;
        // The captured texture is 512 x 512 even though the card is twice as wide as tall.
        Assert.Equal((512, 512), (t.width, t.height));
        // Samples every 73rd texel, 0 to 511, 8 x 8 points. For example, texel (146, 73) must read
        // r = 0.25 + 146/1024 ≈ 0.3926 and g = 0.375 + 73/2048 ≈ 0.4106. The card's 200 pixels
        // over 512 texels give 200/512/400 = 1/1024 per column.
        for (int i = 0; i < 512; i += 73)
            for (int j = 0; j < 512; j += 73)
            {
                Color c = t.GetPixel(j, i);
                Assert.True(Math.Abs(c.r - 0.25f - j / 1024f) + Math.Abs(c.g - 0.375f - i / 2048f) < 1e-4f, $"texel {j},{i}: {c}");
            }
    }

    [Fact]
    public void FoundCardColoursItsModelThenGoesToDrawing()
    {
        Found();
        Host.RunFrames(1);
        AssertColoured(model.renderer.material.mainTexture);
        Assert.Equal(new[] { "Tracking/Cat" }, entered);
        // Colouring and Tracking/Cat happen on the first frame, but the move to Drawing/Cat waits
        // about a second, and the image is captured only once.
        Host.RunSeconds(1);
        Assert.Equal(new[] { "Tracking/Cat", "Drawing/Cat" }, entered);
        Assert.Equal(1, Captures());
    }

    [Fact]
    public void ColouredModelIsCapturedAgainOnlyWhenMarked()
    {
        // With forceReset off, re-entering Tracking/Cat after colouring captures nothing new. The
        // second capture needs forceResetWhenLeave on the manager followed by Leave.
        catAction.forceReset = false;
        Found();
        Host.RunSeconds(1.1f);
        GameStateHelper.ChangeGameState("/Main/Tracking/Cat");
        Host.RunSeconds(1.1f);
        Assert.Equal(1, Captures());
        Assert.Equal("Drawing/Cat", entered.Last());
        UnitySingleton<PicTextureObjectManager>.Instance.forceResetWhenLeave = true;
        catAction.Manager.Leave();
        GameStateHelper.ChangeGameState("/Main/Tracking/Cat");
        Host.RunFrames(1);
        Assert.Equal(2, Captures());
        Host.Click(resetButton); // back to Main/Drawing; the still active Cat action captures again
        Assert.Equal("Drawing", entered.Last());
        Host.RunFrames(1);
        Assert.Equal(3, Captures());
    }

    [Fact]
    public void FoundCardAlreadyColouredGoesBackToDrawing()
    {
        catAction.forceReset = false;
        Found();
        // Found alone doesn't reach Drawing/Cat. After a frame has coloured the model, a second
        // Found sends the already coloured card straight back to Drawing/Cat.
        Assert.DoesNotContain("Drawing/Cat", entered);
        Host.RunFrames(1);
        Found();
        Assert.Equal("Drawing/Cat", entered.Last());
        // isForceReset on Tracking's reset action makes entering Tracking set m_Change, and the
        // next frame captures again. After that, Found no longer jumps to Drawing/Cat, and leaving
        // Tracking leaves m_Change set.
        reset.isForceReset = true;
        GameStateHelper.ChangeGameState("/Main/Tracking");
        Assert.True(model.m_Change);
        Host.RunFrames(1);
        Assert.Equal(2, Captures());
        entered.Clear();
        Found();
        Assert.DoesNotContain("Drawing/Cat", entered);
        tracking.Leave();
        Assert.True(model.m_Change);
    }

    [Fact]
    public void PicTextureActionColoursAtEndOfFrameThenChangesState()
    {
        // Leaving Photo before any frame runs cancels the colouring, so the texture is still null
        // two frames later. A second entry colours on its first frame while Photo is still the
        // latest entry, then moves to Drawing a frame later.
        GameStateHelper.ChangeGameState("/Main/Photo");
        photo.Leave();
        Host.RunFrames(2);
        Assert.Null(model.renderer.material.mainTexture);
        GameStateHelper.ChangeGameState("/Main/Photo");
        Host.RunFrames(1);
        AssertColoured(model.renderer.material.mainTexture);
        Assert.Equal("Photo", entered.Last());
        Host.RunFrames(1);
        Assert.Equal("Drawing", entered.Last());
    }

    [Fact]
    public void FrameFormatSetOnceAndDeviceImageCopied()
    {
        var device = CameraDevice.Instance;
        // Building the scene already requested RGBA8888; after the test clears the request, a
        // further frame doesn't ask again.
        Assert.True(device.FrameFormats[Image.PIXEL_FORMAT.RGBA8888]);
        device.FrameFormats.Clear();
        Host.RunFrames(1);
        Assert.Empty(device.FrameFormats);
        var helper = UnitySingleton<PicTextureHelper>.Instance;
        Assert.Null(helper.GetCameraImageByCameraDvevice());
        // Red is the column over 544. Pixel (7, 9) sits at index 544 x 9 + 7 = 4903 and holds
        // 7/544, so a match shows the pixels were copied row by row in order.
        var px = Enumerable.Range(0, 544 * 544).Select(i => new Color(i % 544 / 544f, 0, 0)).ToArray();
        device.Images[Image.PIXEL_FORMAT.RGBA8888] = new Image { Pixels = px };
        Texture2D t = helper.GetCameraImageByCameraDvevice();
        Assert.Equal((544, 544, px[544 * 9 + 7]), (t.width, t.height, t.GetPixel(7, 9)));
    }
}
