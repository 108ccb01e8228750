// Stand-in for the recording SDK's Java frame marker com.ymtx.recordsdk.YmtxRecordSDK (device side, not available here): one instance (the part caches it in a static); counts frames opened and closed, a frame counting once closed, and tells cn.werec.core.WeRecHelper each closed frame. Reset() (also run by Host.Reset) zeroes it.
using UnityEngine;

namespace com.ymtx.recordsdk
{
    [JavaClass("com.ymtx.recordsdk.YmtxRecordSDK")]
    public class YmtxRecordSDK
    {
        public static readonly YmtxRecordSDK Instance = new YmtxRecordSDK();
        public int Width, Height, Opened, Closed;

        static YmtxRecordSDK() { Host.OnReset += Reset; }
        public static void Reset() { Instance.Width = Instance.Height = Instance.Opened = Instance.Closed = 0; }

        public static YmtxRecordSDK getInstance() { return Instance; }
        public void Ymtx_Init(int width, int height) { Width = width; Height = height; }
        public int Ymtx_BeginDraw() { return ++Opened; }
        public void Ymtx_EndDraw(long time) { cn.werec.core.WeRecHelper.FrameClosed(++Closed); }
    }
}
