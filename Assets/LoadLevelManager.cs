using UnityEngine;
using System.Collections;
using System;

/// <summary>
/// Loads a scene asynchronously behind a progress screen, and holds scene activation until the
/// displayed progress reaches 1.
/// </summary>
public class LoadLevelManager : UnitySingleton<LoadLevelManager>
{
	/// <summary>
	/// 加载过渡场景完成后加载场景
	/// </summary>
	public static string NextSceneName;
	
	/// <summary>
	/// 加载场景进度UI加载速度
	/// </summary>
	public float LoadingSpeed = 0.01f;
	
	/// <summary>
	/// 强制显示过程。(true表示即使场景加载完成，进度UI依然会按加载速度补齐。false表示未强制补齐，场景加载多久，进度UI就加载多久)
	/// </summary>
	public bool ForceDisplayProcess = true;
	
	/// <summary>
	///  场景加载完成后过渡关闭延迟
	/// </summary>
	public float DelayCloseLoadingLevel = 1;
	
	/// <summary>
	/// The on loading level start.（过渡场景加载事件 参数：要加载的 sceneName．）
	/// </summary>
	public static Action<string> OnLoadingLevelStart;
	
	/// <summary>
	/// The on loading level close.（场景加载完成事件 参数：要加载的 sceneName. ）
	/// </summary>
	public static Action<string> OnLoadingLevelClose;
	/// <summary>
	///  场景加载进度 0~1）
	/// </summary>
	public static Action<float> OnLoadingLevelProgress;
	
	private AsyncOperation asyncOperation;
	//进度1时，View显示进度
	private float displayProgress;
	//场景是否加载完成
	private bool isLoadingOver;
	
	/// <summary>
	/// The display advances once per fixed step. At 0.01 per step and Unity's default 50 steps per
	/// second, the bar takes about 2 seconds. It does not advance while the time scale is 0.
	/// </summary>
	void FixedUpdate ()
	{
		if (isLoadingOver) {
			return;
		}
		
		if (!ForceDisplayProcess && asyncOperation != null && asyncOperation.progress >= 0.9f) {
			displayProgress = 1;
		}
		
		//进度滚动通知更新
		if (displayProgress <= 1 && OnLoadingLevelProgress != null) {
			OnLoadingLevelProgress (displayProgress);
		}
		
		//至少显示进度值1
		if (displayProgress >= 1) {
			isLoadingOver = true;
			//根据 设置状态：自动加载下一个场景
			if (asyncOperation != null) {
				asyncOperation.allowSceneActivation = true;
			}
		}
		//递增加载进度
		else {
			displayProgress += LoadingSpeed;
		}
	}

	/// <summary>
	/// 加载场景
	/// </summary>
	/// <param name="sceneName">Scene name.</param>
	public void LoadLevel (string sceneName)
	{
		// Reset here so that a second load starts the bar from 0.
		displayProgress = 0;
		isLoadingOver = false;
		
		StartCoroutine (DoLoadLevel (sceneName));
	}
	
	IEnumerator DoLoadLevel (string sceneName)
	{
		yield return new WaitForEndOfFrame ();
		
		if (OnLoadingLevelStart != null) {
			OnLoadingLevelStart (sceneName);
		}
		
		asyncOperation = Application.LoadLevelAsync (sceneName);
		yield return new WaitForEndOfFrame ();
		
		// Activation stays held until FixedUpdate sees a display progress of 1, so the new scene
		// cannot replace the loading screen early.
		asyncOperation.allowSceneActivation = false;
		yield return asyncOperation;
		
		// Close fires only after the display completes and a further DelayCloseLoadingLevel
		// seconds have passed.
		while (!isLoadingOver) {
			yield return new WaitForEndOfFrame ();
		}
		
		//显示一段时间，才关闭 
		yield return new WaitForSeconds (DelayCloseLoadingLevel);
		
		if (OnLoadingLevelClose != null) {
			OnLoadingLevelClose (sceneName);
		}
		
		asyncOperation = null;
	}
	
}
