/*
 * When its state is entered, removes the content under every registered image target.
 */
using UnityEngine;

public class MyTrackableCleanAction : GameStateAction {
	protected override void OnEnter () {
		UnitySingleton<MyTrackableEventManager>.Instance.CleanImageTrackable ();
	}
	
}
