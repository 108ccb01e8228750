using UnityEngine;

/// <summary>
/// A scene item is the root object an additive scene brings in, named after its scene.
/// </summary>
public class SceneManager : UnitySingleton<SceneManager>
{
	public void DestorySceneItem (string sceneName)
	{
		GameObject sceneItem = GameObject.Find ("/" + sceneName);
		if (sceneItem != null) {
			Debug.Log ("DestorySceneItem:" + sceneName);
			Destroy (sceneItem);
		}
	}

	/// <summary>
	/// Destroys the item of every additive scene an action loads, except the kept ones.
	/// </summary>
	public void CleanSceneItem (string[] keepSceneNames)
	{
		foreach (LoadLevelAdditiveAction action in FindObjectsOfType (typeof(LoadLevelAdditiveAction))) {
			if (System.Array.IndexOf (keepSceneNames, action.LoadSceneName) == -1) {
				DestorySceneItem (action.LoadSceneName);
			}
		}
	}
}
