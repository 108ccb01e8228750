using System.Collections;
using UnityEngine;

/// <summary>
/// WeRec _android.
/// </summary>
public class WeRec_Android : MonoBehaviour {

    /// <summary>
    /// The game identifier.
    /// </summary>
    public int gameId;

    /// <summary>
    /// Created lazily by SdkJavaClass and cached per component instance. It stays null until the
    /// first successful lookup.
    /// </summary>
    private AndroidJavaObject recordSdkInstance;

    private AndroidJavaObject activityContext;

    /// <summary>
    /// Static, so it is shared by every instance and by the static BeginDraw/EndDraw. It is cached
    /// once non-null.
    /// </summary>
    private static AndroidJavaObject nativeSdkObject;

    /// <summary>
    /// Sets a value indicating whether enable recording.
    /// </summary>
    /// <value><c>true</c> if enable recording; otherwise, <c>false</c>.</value>
    public bool enableRecording = true;

    /// <summary>
    /// Sets a value indicating whether enable logging.
    /// </summary>
    /// <value><c>true</c> if enable logging; otherwise, <c>false</c>.</value>
    public bool enableLogging = true;

    /// <summary>
    /// The name of the app.
    /// </summary>
    public string appName = "Application name(option)";

    /// <summary>
    /// Sets a value indicating whether enable show float.
    /// </summary>
    /// <value><c>true</c> if enable show float; otherwise, <c>false</c>.</value>
    public bool enableShowFloat = true;

    /// <summary>
    /// Copied from enableLogging in Awake, and only when enableRecording is true.
    /// </summary>
    public static bool loggingEnabled_ = true;

    /// <summary>
    /// Unity calls OnPreRender/OnPostRender only when this script is on a camera. Otherwise these
    /// never fire.
    /// </summary>
    void OnPreRender() {
        BeginDraw();
    }

    IEnumerator OnPostRender() {
        yield return new WaitForEndOfFrame ();
        EndDraw ();
    }
    /// <summary>
    /// Sdks the java class.
    /// </summary>
    /// <returns>The java class.</returns>
    private AndroidJavaObject SdkJavaClass() {
        // The first call does the full setup: get the activity, get the float view,
        // initRecordView, then onResume. Later calls return the cached object.
        if (recordSdkInstance == null) {
            Debug.Log ("werec: start init recordSdkInstance!!!");
            // UnityPlayer.currentActivity is the Android activity hosting the Unity player.
            using (var actClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            {
                activityContext = actClass.GetStatic<AndroidJavaObject>("currentActivity");
                Debug.Log ("werec: activityContext init success!!!");
            }

            using (AndroidJavaClass jc = new AndroidJavaClass ("com.youxituoluo.recordsdk.WeRecFloatView")) {
                if(jc != null)
                {
                    Debug.Log("werec: Init value gameId " + gameId + " and appName " + appName);
                    recordSdkInstance = jc.CallStatic<AndroidJavaObject> ("getInstance");
                    Debug.Log ("werec: call getInstance success!!!");
                    // gameId and enableShowFloat are read here, so they must be set before the
                    // first SdkJavaClass call.
                    recordSdkInstance.Call ("initRecordView", activityContext, gameId,enableShowFloat);
                    // Puts the view straight into its resumed state after init. Later pause and
                    // resume come from OnApplicationPause.
                    recordSdkInstance.Call ("onResume");				
                }else{
                    Debug.Log ("werec: Init called with no WeRecFloatView.");
                }
            }
        }
        return recordSdkInstance;
    }

    void runOnUiThread(){
        Debug.Log ("I'm running on the Java UI thread!");
    }

    static AndroidJavaRunnable cy;

    /// <summary>
    /// Shows the view.
    /// 默认播放开始按钮
    /// </summary>
    public static void ShowView(){
        using (AndroidJavaClass UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        using (var activity = UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity")) {
            floatViewClass = new AndroidJavaClass("com.youxituoluo.recordsdk.WeRecFloatView");
            // Android view work must run on the UI thread, so getInstance is posted there instead of
            // running on the Unity thread.
            activity.Call("runOnUiThread", new AndroidJavaRunnable(
                () => {

                    floatViewClass.CallStatic<AndroidJavaObject>("getInstance");
                    return;
                }));
        }
    }
    /// <summary>
    /// Nativas the java class.
    /// </summary>
    /// <returns>The java class.</returns>
    static AndroidJavaObject nativeJavaClass() {
        // If getInstance returns null, nothing is cached. The lookup is then retried on every
        // call, including each BeginDraw and EndDraw.
        if (nativeSdkObject == null)
        {
            using (AndroidJavaClass jc = new AndroidJavaClass("com.ymtx.recordsdk.YmtxRecordSDK"))
            {
                nativeSdkObject = jc.CallStatic<AndroidJavaObject>("getInstance");
            }
        }
        if (nativeSdkObject == null)
        {
            Debug.Log ("werec: Unable to find sdk java class.");
        }

        return nativeSdkObject;
    }

    private void InitializeRenderCamera(string type)
    {
        // Only "Pre" and "Post" are handled; any other type does nothing. An existing camera with
        // the built name is reused.
        if (type.Equals ("Pre") || type.Equals ("Post")) {
            GameObject cameraObj = GameObject.Find ("WeRec" + type + "Camera");
            if (cameraObj == null) {
                GameObject cb = new GameObject ();
                Camera cameraRender = (Camera)cb.AddComponent ("Camera");
                cameraRender.name = "WeRec" + type + "Camera";
                // Clearing nothing and culling no layers leaves the image untouched. The camera
                // exists only to get render callbacks.
                cameraRender.clearFlags = CameraClearFlags.Nothing;
                cameraRender.cullingMask = 0;
                if (type.Equals ("Pre")) {
                    // Lowest depth renders first and highest last, so the Pre and Post cameras
                    // bracket all other cameras.
                    cameraRender.depth = float.MinValue;
                } else {
                    cameraRender.depth = float.MaxValue;
                }
                Debug.Log ("werec: werecAndroid" + type + "Render init success!!!");
                cb.SetActive (true);
                // Keeps the camera across scene loads so frame marking continues.
                DontDestroyOnLoad (cb);
            }
        }
    }

    public static void BeginDraw()
    {
        if (nativeJavaClass() == null) {
            Debug.Log ("werec: BeginDraw called with no nativeJavaClass().");
            return;
        }

        // The int result from the native call is ignored.
        nativeJavaClass().Call<int>("Ymtx_BeginDraw");
    }

    public static void EndDraw()
    {
        if (nativeJavaClass() == null) {
            Debug.Log ("werec: EndDraw called with no nativeJavaClass().");
            return;
        }

        // The literal is a long, so the Java method is looked up with a long parameter.
        nativeJavaClass().Call("Ymtx_EndDraw", 0L);
    }

    // 初始化摄像头
    private void InitializeWeRecRenderCamera()
    {
        // GameObject.Find returns only active objects. A deactivated capture camera is not found
        // here.
        GameObject cameraObj = GameObject.Find ("WeRecCaptureCamera");
        if (cameraObj == null) {
            GameObject cb = new GameObject ();
            Camera cameraRender = (Camera)cb.AddComponent ("Camera");
            cameraRender.name = "WeRecCaptureCamera";
            cameraRender.clearFlags = CameraClearFlags.Nothing;
            cameraRender.cullingMask = 0;
            // The lowest depth makes this camera render first, so its attachment's BeginDraw
            // precedes every other camera.
            cameraRender.depth = float.MinValue;
            // The attachment does the per-frame BeginDraw/EndDraw for this camera.
            cameraRender.gameObject.AddComponent ("WeRecAndroidCameraAttachment");
            Debug.Log ("werec: WeRecCaptureCamera Render init success!!!");
            cb.SetActive (true);
            DontDestroyOnLoad (cb);
        }
    }
    void Awake() {
        //初始不使用发布插件功能
        if (enableRecording == false) {
            this.enabled = false;
            return;
        }
        loggingEnabled_ = enableLogging;
        // The capture camera is created only if the native SDK object was found. Without it, no
        // frames are marked.
        if (nativeJavaClass() == null) {
            Debug.Log ("werec: Java class not load...");
        }else{
            InitializeWeRecRenderCamera();
        }
    }
	/// <summary>
	/// Static Android Java Class.
	/// </summary>
	static AndroidJavaClass floatViewClass;

    // Use this for initialization
    void Start () {
        if (SdkJavaClass () == null) {
            Debug.Log ("werec: Init called WeRecFloatView failed.");
        }else{
            // Screen size is sent once, from Start. Later resolution changes are not passed on
            // here.
            SdkJavaClass ().Call ("Ymtx_Init", new object[]{ Screen.width, Screen.height });
            Debug.Log("Screen height :" + Screen.height + " Screen width :" + Screen.width );
        }
        // DontDestroyOnLoad on a component applies to its root GameObject.
        DontDestroyOnLoad (this);//当前保持不销毁组件
        Debug.Log ("werec: this gameobject is." + this.gameObject);
    }
    /// <summary>
    /// Init the specified devKey, devSecret and appName.
    /// </summary>
    /// <param name="devKey">Dev key.</param>
    /// <param name="devSecret">Dev secret.</param>
    /// <param name="appName">App name.</param>
    public void Init(string devKey,string devSecret,string appName) {
    }

    // Update is called once per frame
    void Update () {
    }

    private void OnGUI(){
    }
    /// <summary>
    /// 组件被禁用时的回调
    /// </summary>
    private void OnDisable() {
        Debug.Log ("werec: called with OnDisable. ");
    }

    private void OnDestroy() {
        Debug.Log ("werec: called with OnDestroy. ");
    }

    /// <summary>
    /// 操作系统获取当前镜像FOCUS的回调
    /// </summary>
    /// <param name="focusStatus">If set to <c>true</c> focus status.</param>
    private void OnApplicationFocus (bool focusStatus) {
        Debug.Log ("werec: called with OnApplicationFocus. " + focusStatus);
        // Only loss of focus is forwarded, as onStop. Regaining focus is handled by
        // OnApplicationPause(false) calling onResume.
        if (SdkJavaClass () != null && (!focusStatus)) {
            SdkJavaClass ().Call("onStop");
        }
    }

    /// <summary>
    /// 操作系统获取不获取当前镜像的回调
    /// </summary>
    /// <param name="pauseStatus">If set to <c>true</c> pause status.</param>
    private void OnApplicationPause (bool pauseStatus) {
        Debug.Log ("werec: called with OnApplicationPause. " + pauseStatus);
        // Each SdkJavaClass call may be the one that initializes the view, if Start has not run
        // yet.
        if (SdkJavaClass () != null && pauseStatus) {
            Debug.Log("werec: called with onPause.");
            SdkJavaClass ().Call("onPause");
        }else if (SdkJavaClass () != null && (!pauseStatus)) {
            SdkJavaClass ().Call("onResume");
        }
    }

    private void OnApplicationQuit() {
        Debug.Log ("werec: called with OnApplicationQuit.");
        if (SdkJavaClass () != null) {
            Debug.Log("werec: called with onResume.");
            SdkJavaClass ().Call("onDestroy");
        }
    }

    /// <summary>
    /// Sets the enabled.
    /// </summary>
    /// <param name="flag">If set to <c>true</c> flag.</param>
    public static void SetWeRecRenderCameraEnabled(bool flag)
    {
        GameObject cameraObj = GameObject.Find ("WeRecCaptureCamera");
        if (cameraObj != null) {
            Debug.Log ("werec: called Set WeRecCameraEnabled. " + flag);
            // The camera is switched, not its object: Find sees active objects only.
            cameraObj.GetComponent<Camera>().enabled = flag;
        }
    }

    /// <summary>
    /// Sets the enabled.
    /// </summary>
    /// <param name="flag">If set to <c>true</c> flag.</param>
    public static void SetRenderCameraEnabled(string type,bool flag)
    {
        // Accepts the same "Pre"/"Post" filter as InitializeRenderCamera. Other types are ignored.
        if (type.Equals ("Pre") || type.Equals ("Post")) {
            GameObject cameraObj = GameObject.Find ("WeRec" + type + "Camera");
            if (cameraObj != null) {
                cameraObj.GetComponent<Camera>().enabled = flag;
            }
        }
    }

    /// <summary>
    /// Gets the SDK version.
    /// </summary>
    /// <returns>The SDK version.</returns>
    public static int getSDKVersion() {
        // "$" names the nested Java class Build.VERSION. SDK_INT is the device's Android API
        // level.
        using (AndroidJavaClass version = new AndroidJavaClass("android.os.Build$VERSION")) {
            return version.GetStatic<int>("SDK_INT");
        }
    }
}
