/*
 * Shows the listed objects while LoadLevelManager reports a level load and hides them when it
 * reports the load closed. It subscribes in Awake and unsubscribes in OnDestroy.
 */
using UnityEngine;

public class LoadLevelActive : MonoBehaviour
{
	public GameObject[] targetGameObjects;

	void Awake ()
	{
		LoadLevelManager.OnLoadingLevelStart += OnLoadingLevelStart;
		LoadLevelManager.OnLoadingLevelClose += OnLoadingLevelClose;
	}

	void OnDestroy ()
	{
		LoadLevelManager.OnLoadingLevelStart -= OnLoadingLevelStart;
		LoadLevelManager.OnLoadingLevelClose -= OnLoadingLevelClose;
	}

	private void OnLoadingLevelStart (string sceneName)
	{
		foreach (var item in targetGameObjects) {
			item.SetActive (true);
		}
	}
	
	private void OnLoadingLevelClose (string sceneName)
	{
		foreach (var item in targetGameObjects) {
			item.SetActive (false);
		}
	}
}
