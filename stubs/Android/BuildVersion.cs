// Stand-in for Android's android.os.Build$VERSION (device side, not available here): SDK_INT, the stand-in device's API level, which a test may set. Reset() (also run by Host.Reset) restores DeviceSdk.
using UnityEngine;

namespace android.os
{
    public static class Build
    {
        [JavaClass("android.os.Build$VERSION")]
        public static class VERSION
        {
            public const int DeviceSdk = 23; // Android 6.0
            public static int SDK_INT = DeviceSdk;

            static VERSION() { Host.OnReset += Reset; }
            public static void Reset() { SDK_INT = DeviceSdk; }
        }
    }
}
