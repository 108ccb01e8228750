// Stand-in for the recording SDK's Java floating record button com.youxituoluo.recordsdk.WeRecFloatView (device side, not available here): one instance; keeps what initRecordView and Ymtx_Init were told and, in order, the calls it got. Reset() (also run by Host.Reset) starts a fresh instance.
using System.Collections.Generic;
using UnityEngine;
using com.unity3d.player;

namespace com.youxituoluo.recordsdk
{
    [JavaClass("com.youxituoluo.recordsdk.WeRecFloatView")]
    public class WeRecFloatView
    {
        public static WeRecFloatView Instance = new WeRecFloatView();
        public readonly List<string> Calls = new List<string>();
        public UnityPlayerActivity Activity;
        public int GameId, Width, Height;
        public bool ShowFloat;

        static WeRecFloatView() { Host.OnReset += Reset; }
        public static void Reset() { Instance = new WeRecFloatView(); }

        public static WeRecFloatView getInstance() { Instance.Calls.Add("getInstance"); return Instance; }

        public void initRecordView(UnityPlayerActivity activity, int gameId, bool showFloat)
        {
            Calls.Add("initRecordView");
            Activity = activity; GameId = gameId; ShowFloat = showFloat;
        }

        public void onResume() { Calls.Add("onResume"); }
        public void onPause() { Calls.Add("onPause"); }
        public void onStop() { Calls.Add("onStop"); }
        public void onDestroy() { Calls.Add("onDestroy"); }
        public void Ymtx_Init(int width, int height) { Width = width; Height = height; }
    }
}
