/*
 * Adds a scene on top of the loaded ones when its state is entered. When the state is left, it
 * asks the scene manager to destroy that scene's items.
 */
using UnityEngine;

public class LoadLevelAdditiveAction : GameStateAction
{
	public string LoadSceneName;
	public bool AsyncLoad = true;

	protected override void OnEnter ()
	{
		// An empty name falls back to this object's name.
		if (LoadSceneName == string.Empty) {
			LoadSceneName = name;
		}

		if (AsyncLoad) {
			Application.LoadLevelAdditiveAsync(LoadSceneName);
		}
		else {
			Application.LoadLevelAdditive(LoadSceneName);
		}
	}

	protected override void OnLeave ()
	{
		UnitySingleton<SceneManager>.Instance.DestorySceneItem (LoadSceneName);
	}
}
