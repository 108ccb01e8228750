using UnityEngine;

/// <summary>
/// WeRec helper.
/// </summary>
public class WeRecHelper : MonoBehaviour {
    /// <summary>
    /// One shared recorder is created when WeRecHelper is first used. Every static method here
    /// forwards to it, and nothing shown reassigns it.
    /// </summary>
    private static Recorder recorder_ = new WeRec_Android_Recorder();//Initialize WeRecAndroid.

    void Start () {
    }

	void Update () {
	}

	/// <summary>
	/// initialize the specified gameId.
	/// </summary>
	/// <param name="gameId">Game identifier.</param>
	public static void initialize(int gameId) {
		// The gameId is passed through unchanged, with no validation at this level.
		getRecorder().initialize(gameId);
	}

	/// <summary>
	/// Starts the recording.
	/// </summary>
	public static void startRecording() {
		getRecorder().startRecording();
	}

	/// <summary>
	/// Stops the recording.
	/// </summary>
	public static string stopRecording() {
		// Returns whatever string the recorder gives back. The base Recorder returns string.Empty.
		return getRecorder().stopRecording();
	}


    /// <summary>
    /// Same as stopRecording, but also hands playback to the recorder. The base Recorder returns
    /// string.Empty.
    /// </summary>
    public static string stopRecordingAndAutoPlay() {
        return getRecorder().stopRecordingAndAutoPlay();
    }

    /// <summary>
    /// Palies the video.
    /// </summary>
    /// <param name="videoPath">Video path.</param>
    public static void palyWeRecVideo(string videoPath) {
        // This form passes no delay; the two-argument overload below takes one explicitly.
        getRecorder().palyWeRecVideo(videoPath);
    }

    public static void palyWeRecVideo(string videoPath, long delayTime) {
        getRecorder().palyWeRecVideo(videoPath, delayTime);
    }

    /// <summary>
    /// Sets the root and plugin directory.
    /// </summary>
    /// <param name="rootDir">Root dir.</param>
    /// <param name="pluginDir">Plugin dir.</param>
    public static void setRootAndPluginDirectory(string rootDir, string pluginDir) {
        getRecorder().setRootAndPluginDirectory(rootDir, pluginDir);
    }

	/// <summary>
	/// Determines whether this instance is recording.
	/// </summary>
	/// <returns><c>true</c> if this instance is recording; otherwise, <c>false</c>.</returns>
	public static bool isRecording(){
		return getRecorder ().isRecording ();
	}

	/// <summary>
	/// Sets the property.
	/// </summary>
	/// <param name="key">Key.</param>
	/// <param name="value">Value.</param>
	public static void setProperty(string key, object value) {
		getRecorder().setProperty(key, value);
	}

	/// <summary>
	/// Determines whether this instance is support.
	/// </summary>
	/// <returns><c>true</c> if this instance is support; otherwise, <c>false</c>.</returns>
	public static int isSupport(){
		// Returns an int code rather than a bool. The base Recorder returns 0, and what other
		// values mean is up to the recorder.
		return getRecorder ().isSupport ();
	}

	/// <summary>
	/// set to support listener
	/// </summary>
	/// <param name="werecListener">Werec listener.</param>
	public static void isSupport(WeRec.WeRecSupportListener werecListener){
		getRecorder ().isSupport (werecListener);
	}

    /// <summary>
    /// Ises the support.
    /// </summary>
    /// <returns>The support.</returns>
    /// <param name="werecListener">Werec listener.</param>
    public static void isSupport(GameObject werecListener){
        // This overload always supplies a delay of 500; use the two-argument form to choose
        // another.
        getRecorder ().isSupport (werecListener, 500L);
    }

    /// <summary>
    /// Ises the support.
    /// </summary>
    /// <returns>The support.</returns>
    /// <param name="werecListener">Werec listener.</param>
    /// <param name="delayTime">Delay time.</param>
    public static void isSupport(GameObject werecListener, long delayTime){
        getRecorder ().isSupport (werecListener, delayTime);
    }

	/// <summary>
	/// Sets the video property.
	/// </summary>
	/// <param name="fps">Frames per second.</param>
	/// <param name="rate">Rate.</param>
	public static void setVideoProperty(int fps, long rate){
		// fps and rate are forwarded as given, with no range check here.
		getRecorder().setVideoProperty(fps, rate);
	}

	/// <summary>
	/// Sets the max rec duration.
	/// </summary>
	/// <param name="duration">Duration.</param>
	public static void setMaxRecDuration(long duration){
		// No check here that the maximum is at least the minimum set by setMinRecDuration.
		getRecorder().setMaxRecDuration(duration);
	}

	/// <summary>
	/// Sets the minimum rec duration.
	/// </summary>
	/// <param name="duration">Duration.</param>
	public static void setMinRecDuration(long duration){
		// No check here against the value given to setMaxRecDuration.
		getRecorder().setMinRecDuration(duration);
	}

	/// <summary>
	/// Uploads the video file.
	/// </summary>
	public static void uploadVideoFile() {
		getRecorder().uploadVideoFile();
	}

	public static void uploadVideoFile(string videoPath) {
		getRecorder().uploadVideoFile(videoPath);
	}
	
	/// <summary>
	/// Starts the we record plugin.
	/// </summary>
	public static void startWeRecPlugin(){
		getRecorder().startWeRecPlugin();
	}
	
	/// <summary>
	/// Gets the recorder.
	/// </summary>
	/// <returns>The recorder.</returns>
	private static Recorder getRecorder(){
		// Never null, because the field initializer assigns it and nothing shown clears it.
		return recorder_;
	}

	/// <summary>
	/// Recorder.
	/// </summary>
	public class Recorder{

		/// <summary>
		/// Sets the on we record listener.
		/// </summary>
		/// <param name="werecListener">Werec listener.</param>
		public static void setOnWerecRecordListener(WeRec.WeRecRecordListener werecListener){
			// This static method calls the outer getRecorder(), so the listener always goes to the
			// shared recorder, whichever Recorder type it is reached through.
			getRecorder().setWerecRecordListener(werecListener);
		}

        /// <summary>
        /// Sets the on we record listener.
        /// </summary>
        /// <param name="werecListener">Werec listener.</param>
        public static void setOnWerecRecordListener(GameObject werecListener){
            // This also targets the shared recorder, through the GameObject overload.
            getRecorder().setWerecRecordListener(werecListener);
        }

        /// <summary>
        /// Sets the we record listener.
        /// </summary>
        /// <param name="werecListener">Werec listener.</param>
        public virtual void setWerecRecordListener(WeRec.WeRecRecordListener werecListener){}

        /// <summary>
        /// Sets the we record listener.
        /// </summary>
        /// <param name="werecListener">Werec listener.</param>
        public virtual void setWerecRecordListener(GameObject werecListener){}

        /// <summary>
        /// initialize the specified gameId.
        /// </summary>
        /// <param name="gameId">Game identifier.</param>
        public virtual void initialize(int gameId){}

        /// <summary>
        /// Starts the recording.
        /// </summary>
        public virtual void startRecording(){}

		/// <summary>
		/// Stops the recording.
		/// </summary>
		public virtual string stopRecording(){
			// The base Recorder is a no-op. Without an override, stopping yields an empty path.
			return string.Empty;
		}

        /// <summary>
        /// Stops the recording and auto play.
        /// </summary>
        /// <returns>The recording and auto play.</returns>
        public virtual string stopRecordingAndAutoPlay() {
            // The default is an empty path when not overridden.
            return string.Empty;
        }

        /// <summary>
        /// Palies the video.
        /// </summary>
        /// <param name="videoPath">Video path.</param>
        public virtual void palyWeRecVideo(string videoPath){}

        /// <summary>
        /// Palies the video.
        /// </summary>
        /// <param name="videoPath">Video path.</param>
        /// <param name="delayTime">Delay time.</param>
        public virtual void palyWeRecVideo(string videoPath, long delayTime){}

        /// <summary>
        /// Sets the root and plugin directory.
        /// </summary>
        /// <param name="rootDir">Root dir.</param>
        /// <param name="pluginDir">Plugin dir.</param>
        public virtual void setRootAndPluginDirectory(string rootDir, string pluginDir){}

		/// <summary>
		/// Determines whether this instance is recording.
		/// </summary>
		/// <returns><c>true</c> if this instance is recording; otherwise, <c>false</c>.</returns>
		public virtual bool isRecording(){
			// The base Recorder always reports that it is not recording.
			return false;
		}

		/// <summary>
		/// Sets the property.
		/// </summary>
		/// <param name="key">Key.</param>
		/// <param name="value">Value.</param>
		public virtual void setProperty(string key, object value){}

		/// <summary>
		/// Determines whether this instance is support.
		/// </summary>
		/// <returns><c>true</c> if this instance is support; otherwise, <c>false</c>.</returns>
		public virtual int isSupport(){
            // The base Recorder always reports 0.
            return 0;
		}

		/// <summary>
		/// set to support listener
		/// </summary>
		/// <param name="werecListener">Werec listener.</param>
		public virtual void isSupport(WeRec.WeRecSupportListener werecListener){
			
		}

        /// <summary>
        /// Ises the support.
        /// </summary>
        /// <returns>The support.</returns>
        /// <param name="werecListener">Werec listener.</param>
        public virtual void isSupport(GameObject werecListener, long delayTime){

        }

        /// <summary>
        /// Sets the video property.
        /// </summary>
        /// <param name="fps">Frames per second.</param>
        /// <param name="rate">Rate.</param>
        public virtual void setVideoProperty(int fps, long rate){}

        /// <summary>
        /// Sets the max rec duration.
        /// </summary>
        /// <param name="duration">Duration.</param>
        public virtual void setMaxRecDuration(long duration){}

        /// <summary>
        /// Sets the minimum rec duration.
        /// </summary>
        /// <param name="duration">Duration.</param>
        public virtual void setMinRecDuration(long duration){}

        /// <summary>
        /// Uploads the video file.
        /// </summary>
        public virtual void uploadVideoFile() {}

        /// <summary>
        /// Uploads the video file.
        /// </summary>
        /// <param name="videoPath">Video path.</param>
        public virtual void uploadVideoFile(string videoPath) {}

        /// <summary>
        /// Raises the record time update event.
        /// </summary>
        /// <param name="seconds">Seconds.</param>
        public virtual void onRecordTimeUpdate(long seconds){}

        /// <summary>
        /// Starts the we record plugin.
        /// </summary>
        public virtual void startWeRecPlugin(){}
    }
}
