/*
 * Parents this object in Awake under an image-target handler found by name. The name is taken from
 * the last state entered under /Main/Tracking when GetActiveTracking is set, and otherwise from
 * ImageTargetName or this object's name.
 */
using UnityEngine;

public class SyncARCameraTranform : MonoBehaviour
{
	public string ImageTargetName;
	public bool GetActiveTracking;

	// Use this for initialization
	void Awake ()
	{
		if (GetActiveTracking) {
			GameState state = GameStateHelper.GetGameState ("/Main/Tracking");
			if (state != null && state.LastEnterState != null) {
				ImageTargetName = state.LastEnterState.name;
			}
		}
		else {
			if (ImageTargetName == string.Empty) {
				ImageTargetName = name;
			}
		}

		MyTrackableEventHandler mteh = UnitySingleton<MyTrackableEventManager>.Instance.GetTrackableHandler (ImageTargetName);
		// Without a matching handler, the object keeps its current parent.
		if (mteh == null) {
			Debug.LogWarning ("ImageTarget Not Find.");
			return;
		}
		transform.parent = mteh.transform;
	}
	
}
