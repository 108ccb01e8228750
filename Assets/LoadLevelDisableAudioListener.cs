/*
 * Pauses all sound through SoundManager while LoadLevelManager reports a level load and resumes it
 * when the load closes. isLoading records the load, so audio that begins playing during it is
 * paused as it starts.
 */
using UnityEngine;

public class LoadLevelDisableAudioListener : MonoBehaviour {

	private bool isLoading;

	void Start ()
	{
		LoadLevelManager.OnLoadingLevelStart += OnLoadingLevelStart;
		LoadLevelManager.OnLoadingLevelClose += OnLoadingLevelClose;
		//监听 Audio，如果正在加载，播放时传进来的true，自动断开
		UnitySingleton<SoundManager>.Instance.OnBeginPlayAudio += OnBeginPlayAudio;
	}

	void OnDestroy ()
	{
		LoadLevelManager.OnLoadingLevelStart -= OnLoadingLevelStart;
		LoadLevelManager.OnLoadingLevelClose -= OnLoadingLevelClose;
		// The sound manager can already be gone when this object is destroyed, so it is checked
		// before unsubscribing.
		if (UnitySingleton<SoundManager>.Instance != null) {
			UnitySingleton<SoundManager>.Instance.OnBeginPlayAudio -= OnBeginPlayAudio;
		}
	}

	private void OnLoadingLevelStart (string sceneName)
	{
		UnitySingleton<SoundManager>.Instance.PauseAll (true);
		isLoading = true;
	}
	
	private void OnLoadingLevelClose (string sceneName)
	{
		isLoading = false;

		UnitySingleton<SoundManager>.Instance.PauseAll (false);
	}

	private void OnBeginPlayAudio (AudioSource source)
	{
		if (isLoading && source != null) {
			source.Pause ();
		}
	}
}
