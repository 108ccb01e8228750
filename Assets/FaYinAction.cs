/*
 * While its state is active, plays a clip named after this object through FaYinManager, starting
 * with the CN clip on entry, and replays the CN or EN clip whenever the manager raises the
 * matching event.
 */
using UnityEngine;

public class FaYinAction : GameStateAction
{
	public const string RootPath = "Sound";


	#region implemented abstract members of GameStateAction

	protected override void OnEnter ()
	{
		UnitySingleton<FaYinManager>.Instance.OnPlaySoundCN += OnPlaySoundCN;
		UnitySingleton<FaYinManager>.Instance.OnPlaySoundEN += OnPlaySoundEN;

		UnitySingleton<FaYinManager>.Instance.PlaySoundCN (name);
	}

	protected override void OnLeave ()
	{
		UnitySingleton<FaYinManager>.Instance.OnPlaySoundCN -= OnPlaySoundCN;
		UnitySingleton<FaYinManager>.Instance.OnPlaySoundEN -= OnPlaySoundEN;
	}


	#endregion


	void OnPlaySoundCN()
	{
		UnitySingleton<FaYinManager>.Instance.PlaySoundCN (name);
	}
	void OnPlaySoundEN()
	{
		UnitySingleton<FaYinManager>.Instance.PlaySoundEN (name);
	}
}
