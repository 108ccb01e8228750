/*
 * When its state is entered, waits DelayCleanTime seconds and then asks the scene manager to clean
 * scene items, keeping those named in KeepSceneNames.
 */
using UnityEngine;
using System.Collections;

public class CleanSceneAction : GameStateAction
{
	public string[] KeepSceneNames;

	public float DelayCleanTime = 1;

	protected override void OnEnter ()
	{
		StartCoroutine ("Clean");
	}

	IEnumerator Clean ()
	{
		yield return new WaitForSeconds (DelayCleanTime);

		UnitySingleton<SceneManager>.Instance.CleanSceneItem (KeepSceneNames);
	}

}
