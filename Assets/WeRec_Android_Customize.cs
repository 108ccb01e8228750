/*
 * Sets up recording hooks for a Unity camera, with Java reached only on startup. Awake gates on
 * enableRecording and, once the native SDK singleton can be fetched, adds a capture camera that
 * outlives scene loads. Start passes the screen size through the floating-view object. The host
 * camera's render callbacks forward to WeRec_Android's static draw calls. The pause, focus and
 * quit callbacks only log, and static helpers toggle the cameras by name and read the API level.
 */
using UnityEngine;
using System;                //Action教用
using System.Collections;    //IEnumerator教用
using UnityEngine.UI;        //UI関連教用
/**
 * 2017-03-24 新規作成
 */
public class WeRec_Android_Customize : MonoBehaviour
{
	/// <summary>
	/// Shared by all instances; the last enabled instance's Awake sets it from enableLogging.
	/// </summary>
	public  static  bool loggingEnabled_ = true;
	public bool enableRecording = true;
	public bool enableLogging = true;

	public int gameId = 10001;
	public string appName = "Application name(option)";
	public bool enableShowFloat = true;

	private static AndroidJavaClass floatViewClass;
	private AndroidJavaObject recordSdkInstance = null;
    private AndroidJavaObject activityContext = null;
	private static AndroidJavaObject nativeSdkObject = null;
   

    void OnPreRender()
    {
         // Calls WeRec_Android's static BeginDraw, not the one declared in this class; the same
         // holds for EndDraw below.
         WeRec_Android.BeginDraw();
    }

    IEnumerator OnPostRender() {
        yield return new WaitForEndOfFrame();
        WeRec_Android.EndDraw();
    }

    private AndroidJavaObject SdkJavaClass()
    {
        // Only fetches the singleton: no view init or resume happens, so gameId and
        // enableShowFloat reach nothing but the log line.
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
		// The static cache is filled once per process; a null result is retried and logged on
		// every later call.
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
		// Any value other than "Pre" or "Post" is ignored, and a null value throws. An existing
		// camera of that name, kept by DontDestroyOnLoad, blocks a duplicate.
		if(type.Equals("Pre") || type.Equals("Post") ){
			if (GameObject.Find("WeRec"+type+"Camera") == null)
			{
				GameObject gameObject = new GameObject();
				Camera camera = (Camera)gameObject.AddComponent(typeof(Camera));
				camera.name = "WeRec"+type+"Camera";
				camera.clearFlags = CameraClearFlags.Nothing;
				camera.cullingMask = 0;
				// "Pre" renders before all other cameras and "Post" after all of them, since depth
				// sets camera order.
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
		
		// The long argument selects a Java method taking a long, because JNI signatures follow the
		// C# argument types.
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
			// A zero culling mask and no clearing leave the frame untouched while the camera still
			// renders and so still triggers callbacks.
			camera.cullingMask = 0;
			camera.depth = float.MinValue;
			// The capture camera carries the WeRecAndroidCameraAttachment component, added by type
			// name.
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

		if (!enableRecording)
		{
			// A disabled component is not given Start, so no Java init call happens.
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
            // The runnable reads the static floatViewClass, since the local activity is disposed
            // when the using block ends.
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
        // Init goes through SdkJavaClass, so the screen size in pixels is passed to the
        // floating-view singleton, for example 1080 by 1920 on a portrait phone.
        if (SdkJavaClass() == null)
        {
			Debug.Log("werec: Init called WeRecFloatView failed.");
		}else{
			SdkJavaClass().Call("Ymtx_Init",Screen.width,Screen.height);
			Debug.Log("Screen height :"+Screen.height+" Screen width :"+Screen.width);
		}
		
        // Passing the component keeps its GameObject across scene loads.
        DontDestroyOnLoad(this);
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
		
		// Logs only; no Java lifecycle call is made on focus changes here, nor on pause or quit
		// below.
		Debug.Log("werec: called with OnApplicationFocus. "+focusStatus);
	}

	/**
	 *app暂停和启动时
	 */
	void OnApplicationPause (bool pauseStatus)
	{
		Debug.Log("werec: called with OnApplicationPause. "+pauseStatus);
        
    }

	//application quit
	void OnApplicationQuit(){
		Debug.Log("werec: called with OnApplicationQuit.");
        
    }

	//visible the record ticker. 
	public static void SetWeRecRenderCameraEnabled(bool flag){
		GameObject cameraObject = GameObject.Find("WeRecCaptureCamera");

		if (cameraObject != null)
		{
			Debug.Log ("werec: called Set WeRecCameraEnabled. "+flag);
			cameraObject.GetComponent<Camera>().enabled = flag;
		}
	}

	public static void SetRenderCameraEnabled(string type,bool flag){
		// Unknown types and missing cameras are ignored without a log.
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
		// SDK_INT on the nested Build$VERSION class is the device's Android API level.
		using (AndroidJavaClass version = new AndroidJavaClass ("android.os.Build$VERSION")) {
			return version.GetStatic<int>("SDK_INT");
		}
	}
	

}
