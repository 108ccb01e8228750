/*
 * Bridges a Unity camera to two Android Java recording objects through JNI. A native SDK singleton
 * is fetched lazily into a static field. It gets the screen size in Start and a begin/end draw
 * pair around each render of the host camera. A floating-view object, cached per instance, is
 * built on first use and driven by the application pause, focus and quit callbacks. Awake gates
 * all of this on enableRecording and adds an empty capture camera that outlives scene loads;
 * static helpers toggle cameras by name.
 */
using UnityEngine;
using System;                //Action教用
using System.Collections;    //IEnumerator教用
using UnityEngine.UI;        //UI関連教用
/**
 * 2017-03-24 新規作成
 */
public class WeRec_Android_Bind : MonoBehaviour
{
	/// <summary>
	/// Static, so every instance shares it; each enabled instance's Awake overwrites it with its
	/// own enableLogging, and the last one to wake wins.
	/// </summary>
	public static  bool loggingEnabled_ = true;
	public bool enableRecording = true;
	public bool enableLogging = true;

	/// <summary>
	/// Read, with enableShowFloat, only by the first SdkJavaClass call, so later changes have no
	/// effect; appName is only written to the log.
	/// </summary>
	public int gameId = 10001;
	public string appName = "Application name(option)";
	public bool enableShowFloat = true;

	/// <summary>
	/// Static so the runnable posted by ShowView can still read it when it later runs on the Java
	/// UI thread.
	/// </summary>
	private static AndroidJavaClass floatViewClass;
	private AndroidJavaObject recordSdkInstance = null;
    private AndroidJavaObject activityContext = null;
	private static AndroidJavaObject nativeSdkObject = null;
   

    /// <summary>
    /// Unity sends this only to scripts on a Camera's GameObject, just before that camera renders,
    /// so each render of the host camera is framed by a begin call.
    /// </summary>
    void OnPreRender()
    {
         BeginDraw();
    }

    IEnumerator OnPostRender() {
        // Waiting for end of frame puts EndDraw after the whole frame has rendered, not just after
        // this camera.
        yield return new WaitForEndOfFrame();
        EndDraw();
    }

    private AndroidJavaObject SdkJavaClass()
    {
        // Runs once per instance: the Java object is set up with the activity, gameId and
        // enableShowFloat, then resumed. Later calls return the cached reference.
        if (recordSdkInstance == null) {

            Debug.Log("werec: start init recordSdkInstance!!!");


            using (AndroidJavaClass cls_UnityPlayer = new AndroidJavaClass ("com.unity3d.player.UnityPlayer")) {
                activityContext = cls_UnityPlayer.GetStatic<AndroidJavaObject> ("currentActivity");
                Debug.Log("werec: activityContext init success!!!");
            }

            using (AndroidJavaClass cls_WeRecFloatView = new AndroidJavaClass ("com.youxituoluo.recordsdk.WeRecFloatView")) {
                if (cls_WeRecFloatView != null) {
                    Debug.Log ("werec: Init value gameId " + gameId + " and appName " + appName);
                    recordSdkInstance = cls_WeRecFloatView.CallStatic<AndroidJavaObject> ("getInstance");
                    Debug.Log("werec: call getInstance success!!!");
                    recordSdkInstance.Call ("initRecordView", activityContext,gameId,enableShowFloat);
                    // Because of this resume, a first OnApplicationFocus(false) inits, resumes and
                    // then stops the object within one call.
                    recordSdkInstance.Call ("onResume");
                } else {
                    Debug.Log ("werec: Init called with no WeRecFloatView.");
                }
            }
        }
        return recordSdkInstance;
    }

	void runOnUiThread()
		{
			Debug.Log ("I'm running on the Java UI thread!");
		}
	private static AndroidJavaObject nativeJavaClass()
	{
		// A null from getInstance leaves the field null, so the next call retries the lookup and
		// logs again.
		if (nativeSdkObject == null) {
			using (AndroidJavaClass cls_YmtxRecordSDK = new AndroidJavaClass ("com.ymtx.recordsdk.YmtxRecordSDK")) {
				nativeSdkObject = cls_YmtxRecordSDK.CallStatic<AndroidJavaObject> ("getInstance");
			}
		}

		if (nativeSdkObject == null)
		{
			Debug.Log("werec: Unable to find sdk java class.");
		}
		return nativeSdkObject;
	}


	private void InitializeRenderCamera(string type)
	{   
		// Only "Pre" and "Post" create a camera; other strings do nothing and a null type throws
		// on Equals. The name lookup stops a second camera appearing after a scene load, since the
		// earlier one survives.
		if(type.Equals("Pre") || type.Equals("Post") ){
			if (GameObject.Find("WeRec"+type+"Camera") == null)
			{
				GameObject gameObject = new GameObject();
				Camera camera = (Camera)gameObject.AddComponent(typeof(Camera));
				camera.name = "WeRec"+type+"Camera";
				// With no clearing and a zero culling mask the camera draws nothing and leaves the
				// buffer intact; only its place in the render order matters.
				camera.clearFlags = CameraClearFlags.Nothing;
				camera.cullingMask = 0;
				// Lowest depth renders before every other camera, highest after all of them.
				if(type.Equals("Pre"))
				  camera.depth = float.MinValue;
				else
				  camera.depth = float.MaxValue;

				Debug.Log("werec: werecAndroid"+type+"Render init success!!!");
				gameObject.SetActive(true);
				DontDestroyOnLoad(gameObject);
			}
			
		} 
	}

	public static void BeginDraw()
	{
		if (nativeJavaClass() == null)
		{
			Debug.Log("werec: BeginDraw called with no nativeJavaClass().");
			return;
		}

		nativeJavaClass().Call<int>("Ymtx_BeginDraw");
	}

	public static void EndDraw()
	{
		if (nativeJavaClass() == null)
		{
			Debug.Log("werec: EndDraw called with no nativeJavaClass().");
			return;
		}
		
		// The 0L literal makes the JNI signature take a long; an int would look up a different
		// Java method.
		nativeJavaClass().Call("Ymtx_EndDraw",0L);
	}

	private void InitializeWeRecRenderCamera()
	{
		
		if (GameObject.Find("WeRecCaptureCamera") == null)
		{
			GameObject gameObject = new GameObject();
			Camera camera = (Camera)gameObject.AddComponent(typeof(Camera));
			camera.name = "WeRecCaptureCamera";
			camera.clearFlags = CameraClearFlags.Nothing;
			camera.cullingMask = 0;
			camera.depth = float.MinValue;
			camera.gameObject.AddComponent("WeRecAndroidCameraAttachment");

			Debug.Log("werec: WeRecCaptureCamera Render init success!!!");
			gameObject.SetActive(true);
			DontDestroyOnLoad(gameObject);
		}
	}

	/**
	 *启动时，决定是否初始化dll和苏醒render camera
	 */
	void Awake(){

		// A disabled component gets no Start, so the native init never runs when recording is off.
		if (!enableRecording)
		{
			this.enabled = false;
			return;
		}
		
		loggingEnabled_ = enableLogging;
		
		if (nativeJavaClass() == null)
		{
			Debug.Log("werec: Java class not load...");
			return;
		}

		InitializeWeRecRenderCamera();

	}

    public static void ShowView()
    {
        using (AndroidJavaClass cls_UnityPlayer = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        using (AndroidJavaObject activityContext = cls_UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity")) {
            floatViewClass = new AndroidJavaClass("com.youxituoluo.recordsdk.WeRecFloatView");
            // The runnable reads the static field rather than the local activity, which is
            // disposed when the using block ends.
            activityContext.Call("runOnUiThread", new AndroidJavaRunnable(() =>
                                                                        {
                                                                            floatViewClass.CallStatic<AndroidJavaObject>("getInstance");
                                                                        } ));
        }
    }

      

    /**
     *内部定会调用dll提供的方法
     */
    void Start(){
		if (nativeJavaClass() == null)
		{
			Debug.Log("werec: BeginDraw called with no nativeJavaClass().");
		}else{
			nativeJavaClass().Call("Ymtx_Init",Screen.width,Screen.height);
			Debug.Log("Screen height :"+Screen.height+" Screen width :"+Screen.width);
		}

        DontDestroyOnLoad(this);
        Debug.Log("werec: this gameobject is."+gameObject);

    }

    public void Init(string devKey, string devSecret, string appName)
    {

    }

    // Update is called once per frame
    void Update () {
    }

	void OnGUI(){

	}

	/**
	 *当组件被禁用时
	 */
	void OnDisable ()
	{
		Debug.Log("werec: called with OnDisable. ");
	}


	void OnDestroy(){
		Debug.Log("werec: called with OnDestroy. ");
	}

	/**
	 *应用焦点改变的回调函数
	 */
	void OnApplicationFocus (bool focusStatus)
	{
		
		Debug.Log("werec: called with OnApplicationFocus. "+focusStatus);
        // Only focus loss acts here; resuming is left to OnApplicationPause(false).
        if (SdkJavaClass() != null && !focusStatus)
        {
            SdkJavaClass().Call("onStop");
        }
    }

	/**
	 *app暂停和启动时
	 */
	void OnApplicationPause (bool pauseStatus)
	{
		Debug.Log("werec: called with OnApplicationPause. "+pauseStatus);
        if (SdkJavaClass() != null)
        {
            if (pauseStatus)
            {
				Debug.Log("werec: called with onPause.");
                SdkJavaClass().Call("onPause");
            }
            else
            {
                SdkJavaClass().Call("onResume");
            }
        }
    }

	//application quit
	void OnApplicationQuit(){
		Debug.Log("werec: called with OnApplicationQuit.");
        // If no earlier callback reached SdkJavaClass, this call first creates, inits and resumes
        // the Java object, then destroys it.
        if (SdkJavaClass() != null)
        {
			Debug.Log("werec: called with onResume.");
            SdkJavaClass().Call("onDestroy");
        }
    }

	//visible the record ticker. 
	public static void SetWeRecRenderCameraEnabled(bool flag){
		GameObject cameraObject = GameObject.Find("WeRecCaptureCamera");

		if (cameraObject != null)
		{
			Debug.Log ("werec: called Set WeRecCameraEnabled. "+flag);
			// A disabled camera stops rendering, and with it the render callbacks of components on
			// it.
			cameraObject.GetComponent<Camera>().enabled = flag;
		}
	}

	public static void SetRenderCameraEnabled(string type,bool flag){
		if(type.Equals("Pre") || type.Equals("Post")){
			GameObject cameraObject = GameObject.Find("WeRec"+type+"Camera");

			if (cameraObject != null)
			{
			  cameraObject.GetComponent<Camera>().enabled = flag;
			}
		}
	}

	//获取SDK版本信息
	public static int getSDKVersion(){
		// The $ is the JNI name of the nested class Build.VERSION; SDK_INT is the device's Android
		// API level.
		using (AndroidJavaClass version = new AndroidJavaClass ("android.os.Build$VERSION")) {
			return version.GetStatic<int>("SDK_INT");
		}
	}
	

}
