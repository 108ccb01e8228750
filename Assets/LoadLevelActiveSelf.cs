/*
 * Turns this object on while LoadLevelManager is loading a level and off when the load closes. It
 * hides itself just after subscribing, and stays subscribed while inactive because only OnDestroy
 * removes the handlers.
 */
using UnityEngine;

public class LoadLevelActiveSelf : MonoBehaviour
{
	// Use this for initialization
	void Start ()
	{
		LoadLevelManager.OnLoadingLevelStart += OnLoadingLevelStart;
		LoadLevelManager.OnLoadingLevelClose += OnLoadingLevelClose;

		gameObject.SetActive (false);
	}

	void OnDestroy ()
	{
		LoadLevelManager.OnLoadingLevelStart -= OnLoadingLevelStart;
		LoadLevelManager.OnLoadingLevelClose -= OnLoadingLevelClose;
	}

	private void OnLoadingLevelStart (string sceneName)
	{
		gameObject.SetActive (true);
	}
	
	private void OnLoadingLevelClose (string sceneName)
	{
		gameObject.SetActive (false);
	}
}
