/*
 * Drives the Android recording path: WeRecHelper's static calls reach the SDK, whose static fields
 * (through the Sdk alias) and the YmtxRecordSDK and WeRecFloatView instances are read back.
 * Callbacks show up as log lines, which Logged searches. The theories run the same checks on
 * WeRec_Android, WeRec_Android_Bind and WeRec_Android_Customize: capture-camera set-up, open and
 * close counts, float-view calls and the enableRecording switch. Each test starts reset, with
 * Android as the platform.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;
using Sdk = cn.werec.core.WeRecHelper;
using com.ymtx.recordsdk;
using com.youxituoluo.recordsdk;
using android.os;

// Jobs 1-5: the recording part (WeRecHelper, WeRec_Android*) on the Android platform.
public class RecordingTests
{
    public RecordingTests() { Host.Reset(); Host.Platform = RuntimePlatform.Android; }

    // The test screen as a scene holds it: WeRec_Android and WeRec_Android_Gui on one object, started.
    static GameObject Scene()
    {
        var go = new GameObject("WeRec");
        go.AddComponent<WeRec_Android>();
        go.AddComponent<WeRec_Android_Gui>();
        Host.RunFrames(1);
        return go;
    }

    /// <summary>
    /// Matches any log line containing the text, not only a whole line.
    /// </summary>
    static bool Logged(string s) { return Host.Log.Any(l => l.Contains(s)); }

    /// <summary>
    /// The extra frame lets the clicked button's handler run before the next assertion.
    /// </summary>
    static void Click(float x, float y) { Host.ClickGUI(x, y); Host.RunFrames(1); }

    /// <summary>
    /// With no minimum, three frames of recording give a file of three lines at the returned path.
    /// The GUI logs start, RECORD_SUCCESS and success with that path. A second stop gives an empty
    /// path and logs a failure.
    /// </summary>
    [Fact]
    public void RecordingThroughWeRecHelper()
    {
        Scene();
        WeRecHelper.setMinRecDuration(0L);
        WeRecHelper.startRecording();
        Host.RunFrames(3);
        string path = WeRecHelper.stopRecording();
        Assert.True(Logged("Gui onStartRecording") && Logged("onStopRecording ------------RECORD_SUCCESS"));
        Assert.True(Logged("Gui onSuccessRecording ------------" + path));
        Assert.Equal(3, File.ReadAllLines(path).Length);
        Assert.Equal("", WeRecHelper.stopRecording()); // nothing recording: the SDK gives no path
        Assert.True(Logged("Gui onFailedRecording"));
    }

    /// <summary>
    /// A 60 s minimum makes stopRecordingAndAutoPlay return "stop_limit", log RECORD_LIMIT and keep
    /// recording. With the minimum back at 0, the same call stops and plays the returned path, the
    /// only video played.
    /// </summary>
    [Fact]
    public void StopWithinTheMinimumKeepsRecording()
    {
        Scene();
        WeRecHelper.setMinRecDuration(60000L);
        WeRecHelper.startRecording();
        Assert.Equal("stop_limit", WeRecHelper.stopRecordingAndAutoPlay());
        Assert.True(Logged("onStopRecording ------------RECORD_LIMIT") && WeRecHelper.isRecording());
        WeRecHelper.setMinRecDuration(0L);
        string path = WeRecHelper.stopRecordingAndAutoPlay();
        Assert.Equal(new[] { path }, Sdk.Played);
    }

    [Fact]
    public void OtherCallsReachTheSdk()
    {
        GameObject go = Scene();
        WeRecHelper.setVideoProperty(30, 4000000L);
        WeRecHelper.setMaxRecDuration(60000L);
        WeRecHelper.setProperty("quality", "high");
        WeRecHelper.startWeRecPlugin();
        WeRecHelper.uploadVideoFile("a.mp4");
        WeRecHelper.palyWeRecVideo("b.mp4");
        WeRecHelper.palyWeRecVideo("c.mp4", 1000L);
        // Each setter's value is read back from the SDK's static fields, and starting the plugin
        // sets PluginStarted.
        Assert.Equal((30, 4000000L, 60000L, "high", true), (Sdk.Fps, Sdk.Rate, Sdk.MaxRecDuration, Sdk.Properties["quality"], Sdk.PluginStarted));
        Assert.Equal(new[] { "b.mp4" }, Sdk.Played);
        // b.mp4 was played at once, while the 1000 ms delayed play shows up only after 1.1 s.
        Host.RunSeconds(1.1f);
        Assert.Equal(new[] { "b.mp4", "c.mp4" }, Sdk.Played);
        // isSupport() gives 1 until SDK_INT is set to 19, then 0.
        Assert.Equal(1, WeRecHelper.isSupport());
        Build.VERSION.SDK_INT = 19;
        Assert.Equal(0, WeRecHelper.isSupport());
        WeRecHelper.isSupport(go); // answered after 500 ms
        Host.RunSeconds(0.45f);
        Assert.False(Logged("onNonSupportDevice"));
        Host.RunSeconds(0.1f);
        Assert.True(Logged("onNonSupportDevice"));
        WeRecHelper.setMinRecDuration(0L);
        WeRecHelper.startRecording();
        Assert.True(WeRecHelper.isRecording());
        string path = WeRecHelper.stopRecording();
        WeRecHelper.uploadVideoFile(); // the last recording
        // Uploads keeps call order: the named file, then the path just recorded.
        Assert.Equal(new[] { "a.mp4", path }, Sdk.Uploads);
    }

    /// <summary>
    /// After three frames, each component has made a WeRecCaptureCamera with depth float.MinValue
    /// and a camera attachment, and the record SDK shows three opens and three closes. The 800x480
    /// size reaches the SDK for the Bind variant and the float view for the others. Pause, resume,
    /// focus loss and quit then yield viewCalls, which is only getInstance for Customize.
    /// </summary>
    [Theory]
    [InlineData(typeof(WeRec_Android), "getInstance initRecordView onResume onPause onResume onStop onDestroy")]
    [InlineData(typeof(WeRec_Android_Bind), "getInstance initRecordView onResume onPause onResume onStop onDestroy")]
    [InlineData(typeof(WeRec_Android_Customize), "getInstance")]
    public void RecordComponentOnAGameObject(Type type, string viewCalls)
    {
        Screen.width = 800; Screen.height = 480;
        new GameObject("WeRec").AddComponent(type);
        Host.RunFrames(3);
        GameObject cam = GameObject.Find("WeRecCaptureCamera");
        Assert.Equal(float.MinValue, cam.GetComponent<Camera>().depth);
        Assert.NotNull(cam.GetComponent<WeRecAndroidCameraAttachment>());
        YmtxRecordSDK sdk = YmtxRecordSDK.Instance;
        Assert.Equal((3, 3), (sdk.Opened, sdk.Closed));
        WeRecFloatView view = WeRecFloatView.Instance;
        Assert.Equal((800, 480), type == typeof(WeRec_Android_Bind) ? (sdk.Width, sdk.Height) : (view.Width, view.Height));
        Host.Pause(true); Host.Pause(false); Host.Focus(false); Host.Quit();
        Assert.Equal(viewCalls, string.Join(" ", view.Calls));
    }

    [Theory]
    [InlineData(typeof(WeRec_Android))]
    [InlineData(typeof(WeRec_Android_Bind))]
    [InlineData(typeof(WeRec_Android_Customize))]
    public void RecordingOffDisablesTheComponent(Type type)
    {
        var go = new GameObject("WeRec");
        // Kept inactive so enableRecording is already false when the component's Awake runs on
        // activation.
        go.SetActive(false);
        var rec = (MonoBehaviour)go.AddComponent(type);
        type.GetField("enableRecording").SetValue(rec, false);
        go.SetActive(true);
        Host.RunFrames(1);
        Assert.False(rec.enabled);
        Assert.Null(GameObject.Find("WeRecCaptureCamera"));
    }

    /// <summary>
    /// For each class, SetRenderCameraEnabled("Pre", false) turns off WeRecPreCamera, while "Other"
    /// leaves the post camera on. SetWeRecRenderCameraEnabled switches the capture camera.
    /// getSDKVersion returns SDK_INT, and ShowView asks the float view for its instance, three
    /// times over the three classes.
    /// </summary>
    [Fact]
    public void StaticSwitches()
    {
        Build.VERSION.SDK_INT = 19;
        var classes = new (Action<string, bool> render, Action<bool> capture, Func<int> sdk, Action show)[] {
            (WeRec_Android.SetRenderCameraEnabled, WeRec_Android.SetWeRecRenderCameraEnabled, WeRec_Android.getSDKVersion, WeRec_Android.ShowView),
            (WeRec_Android_Bind.SetRenderCameraEnabled, WeRec_Android_Bind.SetWeRecRenderCameraEnabled, WeRec_Android_Bind.getSDKVersion, WeRec_Android_Bind.ShowView),
            (WeRec_Android_Customize.SetRenderCameraEnabled, WeRec_Android_Customize.SetWeRecRenderCameraEnabled, WeRec_Android_Customize.getSDKVersion, WeRec_Android_Customize.ShowView) };
        // global:: is needed because this class's own Scene() method hides the Scene type.
        var pre = global::Scene.Make("WeRecPreCamera", null, typeof(Camera)).GetComponent<Camera>();
        var post = global::Scene.Make("WeRecPostCamera", null, typeof(Camera)).GetComponent<Camera>();
        var capture = global::Scene.Make("WeRecCaptureCamera", null, typeof(Camera)).GetComponent<Camera>();
        foreach (var c in classes)
        {
            c.render("Pre", false);
            c.render("Other", false);
            c.capture(false);
            Assert.Equal((false, true, false), (pre.isActiveAndEnabled, post.isActiveAndEnabled, capture.isActiveAndEnabled));
            c.render("Pre", true);
            c.capture(true); // switched off, still found
            Assert.True(pre.isActiveAndEnabled && capture.isActiveAndEnabled);
            Assert.Equal(19, c.sdk());
            c.show();
        }
        Assert.Equal(3, WeRecFloatView.Instance.Calls.Count(n => n == "getInstance"));
    }

    /// <summary>
    /// Two frames give 4 opens and 6 closes, so 2 and 3 per frame. After
    /// SetWeRecRenderCameraEnabled("true") the next frame adds only 1 and 2; after "True" it adds 2
    /// and 3 again.
    /// </summary>
    [Fact]
    public void CameraComponentsMarkFrames()
    {
        var main = new GameObject("Main");
        main.AddComponent<Camera>();
        main.AddComponent<WeRecAndroidPreRender>();
        var ui = new GameObject("UI");
        ui.AddComponent<Camera>().depth = 1;
        ui.AddComponent<WeRecAndroidPostRender>();
        var capture = new GameObject("WeRecCaptureCamera");
        capture.AddComponent<Camera>().depth = float.MinValue;
        var attachment = capture.AddComponent<WeRecAndroidCameraAttachment>();
        Host.RunFrames(2);
        Assert.Equal((4, 6), (YmtxRecordSDK.Instance.Opened, YmtxRecordSDK.Instance.Closed));
        attachment.SetWeRecRenderCameraEnabled("true");
        Host.RunFrames(1);
        Assert.Equal((5, 8), (YmtxRecordSDK.Instance.Opened, YmtxRecordSDK.Instance.Closed));
        attachment.SetWeRecRenderCameraEnabled("True"); // switched off, still found
        Host.RunFrames(1);
        Assert.Equal((7, 11), (YmtxRecordSDK.Instance.Opened, YmtxRecordSDK.Instance.Closed));
    }

    /// <summary>
    /// The third button also logs False and raises the SDK minimum to 10000 ms, so the next quick
    /// start and stop hits RECORD_LIMIT and recording continues.
    /// </summary>
    [Fact]
    public void GuiScreen()
    {
        Scene();
        Host.RunSeconds(0.45f);
        Assert.False(Logged("onSupportDevice"));
        Host.RunSeconds(0.1f);
        Assert.True(Logged("werec: ---- onSupportDevice -----"));
        WeRecHelper.setMinRecDuration(0L);
        Click(150, 100); // start record
        Assert.True(Sdk.Recording && Logged("Gui onStartRecording"));
        Click(150, 210); // stop record, then play
        Assert.Equal(new[] { Sdk.LastVideo }, Sdk.Played);
        Click(150, 320); // record state: raises the minimum
        Assert.True(Logged("werec: -------------- False ------------") && Sdk.MinRecDuration == 10000L);
        Click(150, 100);
        Click(150, 210);
        Assert.True(Logged("RECORD_LIMIT") && Sdk.Recording);
    }
}
