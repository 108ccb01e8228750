// The start: does the engine's part for the project's scripts (there is no main() in a Unity project):
// builds in code what a scene would hold, runs frames and hands in the user's input.
using System.Diagnostics;
using System.Threading;
using UnityEngine;

static partial class Program
{
    static void Main()
    {
        Host.Reset();
        Host.Platform = RuntimePlatform.Android;
        RecordingScreen();
        ArCards();
        Host.Quit();
    }

    // The recording part: its test screen. Start asks whether the device is supported, then
    // "start record", 6 s (the recorder's minimum is 5 s of wall time), "stop record" (stops and plays).
    static void RecordingScreen()
    {
        var go = new GameObject("WeRec");
        go.AddComponent<WeRec_Android>();
        go.AddComponent<WeRec_Android_Gui>();
        Host.RunSeconds(1f);
        Click(150, 100); // "start record", Rect(50, 50, 200, 100)
        var clock = Stopwatch.StartNew();
        while (clock.Elapsed.TotalSeconds < 6)
        {
            Thread.Sleep((int)(Host.FrameTime * 1000));
            Host.RunFrames(1);
        }
        Click(150, 210); // "stop record", Rect(50, 160, 200, 100)
    }

    static void Click(float x, float y)
    {
        Host.ClickGUI(x, y);
        Host.RunFrames(1);
    }
}
