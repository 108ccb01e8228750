/*
 * When its state is entered, stores NextSceneName for the loader if it is set, then loads
 * LoadSceneName or, if that is empty, the stored next scene.
 */
using UnityEngine;

public class LoadLevelAction : GameStateAction
{
	/// <summary>
	/// 要加载的场景
	/// </summary>
	public string LoadSceneName;
	/// <summary>
	///  加载场景完成后再加载的下一个场景。（为空表示立即加载当前LoadSceneName的场景）
	/// </summary>
	public string NextSceneName;

	public bool ShowLoadUI;
	public bool AsyncLoad;
	
	protected override void OnEnter ()
	{
		if (!string.IsNullOrEmpty (NextSceneName)) {
			LoadLevelManager.NextSceneName = NextSceneName;
		}
		// Example: an empty LoadSceneName with NextSceneName "B" stores B and then loads B itself.
		string sceneName = string.IsNullOrEmpty (LoadSceneName) ? LoadLevelManager.NextSceneName : LoadSceneName;
		LoadLevelHelper.LoadLevel (sceneName, ShowLoadUI, AsyncLoad);
	}
}
