/*
 * Every Java call goes through WeRecSdkClass. On first use it caches the current activity per
 * instance, loads the helper class into a static field and calls its initialize with the activity
 * and the gameId held at that moment. initialize(gameId) stores the id, then forces that first
 * load. startRecording stamps currentNow in epoch milliseconds. Both stop methods check the
 * elapsed time against static limitTime, which setMinRecDuration overwrites, before calling Java
 * and reporting to the optional listener.
 */
using UnityEngine;
using System;


/// <summary>
/// Wraps the Java WeRecHelper with static calls. A stop is refused until limitTime ms have passed
/// since the last startRecording in this process.
/// </summary>
public class WeRec_Android_Recorder : WeRecHelper.Recorder
{
    private AndroidJavaObject activityContext = null;
	/// <summary>
	/// May be null; every callback site checks it, so an unset listener just means no
	/// notifications.
	/// </summary>
	private WeRec.WeRecRecordListener werecListener = null;
	private static AndroidJavaClass werecHelperClass = null;
	private int gameId = 0;
	/// <summary>
	/// Milliseconds, shared by all instances; setMinRecDuration replaces it.
	/// </summary>
	private static long limitTime = 5000;
	/// <summary>
	/// Only stored by the isSupport overloads; no shown code calls it.
	/// </summary>
	private WeRec.WeRecSupportListener mSupportListener = null; 
	private long seconds = 0;//累计 时长

	private long currentNow = 0;//当前开始时间点

	//时间戳基础
	static readonly DateTime Jan1st1970 = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

	private AndroidJavaClass WeRecJavaClass()
    {
		if (werecHelperClass == null) {
			
            Debug.Log("werec: start init WeRec_Android_Recorder!!!");

            AndroidJavaObject cont = null; 
            using (AndroidJavaClass cls_UnityPlayer = new AndroidJavaClass ("com.unity3d.player.UnityPlayer")) {
                cont = cls_UnityPlayer.GetStatic<AndroidJavaObject> ("currentActivity");
                Debug.Log("werec: activityContext init success!!!");
            }

            // With no current activity the static field stays null, so a later call tries again.
            if(cont == null){

                return null;
            }

            // The using block disposes werecHelperClass while the static field still holds it, so
            // later calls receive a disposed class.
            using (werecHelperClass = new AndroidJavaClass ("cn.werec.core.WeRecHelper")) {
                if (werecHelperClass != null) {
					werecHelperClass.CallStatic("initialize" ,cont,gameId);
					
			     Debug.Log("werec: call werec helper initialize success!!!");
                } else {
                    Debug.Log ("werec: Init called with no WeRecHelper.");
                }
            }
        }

		return werecHelperClass;
    }

	private AndroidJavaClass WeRecSdkClass()
    {
        
        if (activityContext == null) {

			
            using (AndroidJavaClass cls_UnityPlayer = new AndroidJavaClass ("com.unity3d.player.UnityPlayer")) {
                activityContext = cls_UnityPlayer.GetStatic<AndroidJavaObject> ("currentActivity");
				
                Debug.Log("werec: activityContext init success!!!");
            }
        }
		// initialize runs only once per process because werecHelperClass is static; a gameId set later
		// on another instance is never sent.
		if (werecHelperClass == null) {
			
			
			werecHelperClass = new AndroidJavaClass ("cn.werec.core.WeRecHelper");
                if (werecHelperClass != null) {
					
					werecHelperClass.CallStatic("initialize" ,activityContext,gameId);
                }
		}
		
        
		if (werecHelperClass == null)
		{
			Debug.Log("werec: Unable to find werec java class.");
		}
		return werecHelperClass;
    }

	public override void initialize(int gameId){
		this.gameId = gameId;
         // Must be the first call that reaches WeRecSdkClass: any earlier call, such as
         // isRecording, initializes Java with gameId 0.
         WeRecSdkClass();
	}

	public override void setWerecRecordListener(WeRec.WeRecRecordListener werecListener){
		this.werecListener = werecListener;
	}
    
	
	public override void setWerecRecordListener(GameObject werecListener){
		// A GameObject without a listener component yields null through the as cast, which
		// silences callbacks; a null GameObject throws.
		this.werecListener = werecListener.GetComponent(typeof(WeRec.WeRecRecordListener)) as WeRec.WeRecRecordListener;
		
	}

	/**
	 * 时间戳
	 */
	public static long currentTimeMillis(){
	  // Truncates the elapsed UTC milliseconds since the epoch to a long.
	  return  (long)(DateTime.UtcNow - Jan1st1970).TotalMilliseconds;  
	}

	public override void startRecording(){
        if(WeRecSdkClass() != null){
			Debug.Log("werec: ----startRecording.----");
			
			WeRecSdkClass().CallStatic("startRecording");
			Debug.Log("werec: ----startRecording listener.----" + werecListener);
            	// Stamped only after Java was reached; if WeRecSdkClass returns null, currentNow
            	// keeps its old value.
            	currentNow =  currentTimeMillis();
				Debug.Log("werec: --- currentNow --- " + currentNow);
				if(werecListener != null){
					werecListener.onStartRecording();
				}

			
		}
		
    }


	public override string stopRecording(){

		// For example, with limitTime 5000, a stop 3200 ms after start returns "stop_limit" and the
		// Java recorder keeps running.
		if((currentTimeMillis() - currentNow)< limitTime) {
			if(werecListener != null){
				werecListener.onStopRecording(WeRec.WEREC_RECORD_STATE.RECORD_LIMIT);
			}
			return "stop_limit";
		}

        if(WeRecSdkClass() != null){

			Debug.Log("werec: ----stopRecording.----");
			
			string videoPath = WeRecSdkClass().CallStatic<string>("stopRecording");

			Debug.Log("werec: ----videoPath.-- " + videoPath);
			if(werecListener != null){
				// RECORD_SUCCESS is reported whenever Java was called. Success or failure follows
				// from the path: a null or empty path gives onFailedRecording.
				werecListener.onStopRecording(WeRec.WEREC_RECORD_STATE.RECORD_SUCCESS);

				if(videoPath != null && !videoPath.Equals(string.Empty)){
					werecListener.onSuccessRecording(videoPath);
				}else{
					werecListener.onFailedRecording();
				}
			}

			return videoPath;
		}

		// Callers must tell "stop_limit", an empty string for no Java class, and a real path
		// apart.
		return string.Empty;
    }

	

	public override string stopRecordingAndAutoPlay(){

		// Same minimum-duration gate as stopRecording; only the Java method differs.
		if((currentTimeMillis() - currentNow)< limitTime) {
			if(werecListener != null){
				werecListener.onStopRecording(WeRec.WEREC_RECORD_STATE.RECORD_LIMIT);
			}
			return "stop_limit";
		}

        if(WeRecSdkClass() != null){

			Debug.Log("werec: ----stopRecording.----");
			
			string videoPath = WeRecSdkClass().CallStatic<string>("stopRecordingAndAutoPlay");

			Debug.Log("werec: ----videoPath.-- " + videoPath);
			if(werecListener != null){
				werecListener.onStopRecording(WeRec.WEREC_RECORD_STATE.RECORD_SUCCESS);

				if(videoPath != null && !videoPath.Equals(string.Empty)){
					werecListener.onSuccessRecording(videoPath);
				}else{
					werecListener.onFailedRecording();
				}
			}

			return videoPath;
		}

		return string.Empty;
    }

    
	public override void palyWeRecVideo(string videoPath){
		if(WeRecSdkClass() != null){
			WeRecSdkClass().CallStatic("palyWeRecVideo",videoPath);
		}
    }

	public override void palyWeRecVideo(string videoPath,long delayTime){
		if(WeRecSdkClass() != null){
			WeRecSdkClass().CallStatic("palyWeRecVideo",videoPath,delayTime);
		}
    }


    /**
     *到每帧时更新时间
     */
    public void onUpdateRecord(){
		// Adds a fixed 1000 per call, not measured time: three calls give 3000.
		seconds += 1000;
       onRecordTimeUpdate(seconds);
    }

	public override void onRecordTimeUpdate(long seconds){
		if(werecListener != null){
		}
    }

	public override void setRootAndPluginDirectory(string rootDir,string pluginDir){
    }

	public override bool isRecording(){
		if(WeRecSdkClass() != null){
			return WeRecSdkClass().CallStatic<bool>("isRecording");
		}

// Reports false when the Java class is unavailable, the same as not recording.
return false;
	}

	public override void startWeRecPlugin(){
		if(WeRecSdkClass() != null){
			WeRecSdkClass().CallStatic("startWeRecPlugin");
		}
	}

	public override void setProperty(string key,System.Object value){
		if(WeRecSdkClass() != null){
			WeRecSdkClass().CallStatic("setProperty",key,value);
		}
	}


	public override int isSupport(){

		if(WeRecSdkClass() != null){
			return WeRecSdkClass().CallStatic<int>("isSupport");
		}

		// 0 is also what the Java call could return, so callers cannot tell unavailability from
		// that result.
		return 0;
	}

	public override void isSupport(WeRec.WeRecSupportListener werecListener){
		// Stores the listener only; no Java call is made.
		this.mSupportListener = werecListener;
		Debug.Log("werec: ------ call listener ----");
	}


	public override void isSupport(GameObject werecListener,long delayTime){
		
		Debug.Log("werec: ------ call gameobject ----");
		this.mSupportListener = werecListener.GetComponent(typeof(WeRec.WeRecSupportListener)) as WeRec.WeRecSupportListener;
		if(WeRecSdkClass() != null){
			// Java gets only the GameObject's name and the delay, not the component.
			WeRecSdkClass().CallStatic("isSupportForUnity",werecListener.name,delayTime);
			Debug.Log("werec: ------ gameobject ---- " + werecListener.name);
		}
	}



	public void isNetSupport(string game_obj_name){
		if(WeRecSdkClass() != null){
			// Without the delay argument the JNI signature takes only a string, so a different
			// Java overload is chosen.
			WeRecSdkClass().CallStatic("isSupportForUnity",game_obj_name);
		}
	}

	public override void setVideoProperty(int fps, long rate){
		if(WeRecSdkClass() != null){
			// The int and long types fix the Java signature, so the Java parameters must be int
			// and long.
			WeRecSdkClass().CallStatic("setVideoProperty",fps,rate);
		}
	}

	public override void setMaxRecDuration(long duration){
		if(WeRecSdkClass() != null){
			WeRecSdkClass().CallStatic("setMaxRecDuration",duration);
		}
	}

	public override void setMinRecDuration(long duration){
		if(WeRecSdkClass() != null){
			WeRecSdkClass().CallStatic("setMinRecDuration",duration);
		}

		// Set even when Java is unavailable. For example, after setMinRecDuration(10000) a stop
		// 7000 ms after start returns "stop_limit".
		limitTime = duration;
	}

	public override void uploadVideoFile(){
		if(WeRecSdkClass() != null){
			WeRecSdkClass().CallStatic("uploadVideoFile");
		}
	}

	public override void uploadVideoFile(string videoPath){
		if(WeRecSdkClass() != null){
			// The path overload calls a separate Java method taking a string.
			WeRecSdkClass().CallStatic("uploadVideoFile",videoPath);
		}
	}

}
