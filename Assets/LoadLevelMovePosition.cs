/*
 * Moves a target between two local positions to follow a level load. It goes to the start position
 * when loading starts, along the line between the two as progress is reported, and to the close
 * position when the load closes.
 */
using UnityEngine;

public class LoadLevelMovePosition : MonoBehaviour
{
	public Transform target;
	public Vector3 targetStartPos;
	public Vector3 targetClosePos;

	void Awake ()
	{
		LoadLevelManager.OnLoadingLevelStart += OnLoadingLevelStart;
		LoadLevelManager.OnLoadingLevelClose += OnLoadingLevelClose;
		LoadLevelManager.OnLoadingLevelProgress += OnLoadingLevelProgress;
	}

	void OnDestroy ()
	{
		LoadLevelManager.OnLoadingLevelStart -= OnLoadingLevelStart;
		LoadLevelManager.OnLoadingLevelClose -= OnLoadingLevelClose;
		LoadLevelManager.OnLoadingLevelProgress -= OnLoadingLevelProgress;
	}

	private void OnLoadingLevelStart (string sceneName)
	{
		target.localPosition = targetStartPos;
	}
	
	private void OnLoadingLevelClose (string sceneName)
	{
		target.localPosition = targetClosePos;
	}

	private void OnLoadingLevelProgress (float progress)
	{
		// Progress is capped at 0.99, so the target reaches targetClosePos only on the close
		// event; a progress of 1 places it 99% of the way along.
		if (progress > 0.99f) {
			progress = 0.99f;
		}
		target.localPosition = Vector3.Lerp (targetStartPos, targetClosePos, progress);
	}
}
