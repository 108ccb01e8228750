/*
 * Loads a scene through LoadLevelManager's transition when UI is wanted and that manager exists.
 * Otherwise it uses Unity's direct load, asynchronous or blocking.
 */
using UnityEngine;

public static class LoadLevelHelper
{
	public static void LoadLevel(string sceneName, bool showUI, bool async)
	{
		//加载中间过渡场景
		if (showUI && UnitySingleton<LoadLevelManager>.Instance != null) {
			UnitySingleton<LoadLevelManager>.Instance.LoadLevel(sceneName);
		}
		else {
			if (async) {
				Application.LoadLevelAsync(sceneName);
			}
			else {
				Application.LoadLevel(sceneName);
			}
		}
	}
}
