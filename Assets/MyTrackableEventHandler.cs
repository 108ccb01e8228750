/*
 * Sits on each Vuforia trackable and forwards its status changes to MyTrackableEventManager. It
 * also registers there under its object name, so the manager can find it and clear its children
 * later.
 */
using System.Linq;
using UnityEngine;

[RequireComponent(typeof(Vuforia.TrackableBehaviour))]
public class MyTrackableEventHandler : MonoBehaviour,Vuforia.ITrackableEventHandler {
	private Vuforia.TrackableBehaviour _TrackableBehaviour;
	
	#region PUBLIC_METHODS
	
	void Start()
	{
		_TrackableBehaviour = GetComponent<Vuforia.TrackableBehaviour>();
		// Registers with the manager even when no trackable behaviour is found; the object name
		// must be unique, because the manager's dictionary Add throws on a repeat.
		if(_TrackableBehaviour != null)
		{
			_TrackableBehaviour.RegisterTrackableEventHandler(this);
		}

		UnitySingleton<MyTrackableEventManager>.Instance.RegisterTrackableHandler (this);
	}

	public  void OnTrackableStateChanged(
		Vuforia.TrackableBehaviour.Status previousStatus,
		Vuforia.TrackableBehaviour.Status newStatus)
	{
		// Status changes are ignored unless the manager exists and has tracking switched on.
		if (UnitySingleton<MyTrackableEventManager>.Instance == null || !UnitySingleton<MyTrackableEventManager>.Instance.IsTracking) {
			return;
		}

		//跟踪状态启用时，跟踪成功执行
		if (newStatus == Vuforia.TrackableBehaviour.Status.DETECTED ||
			newStatus == Vuforia.TrackableBehaviour.Status.TRACKED ||
			newStatus == Vuforia.TrackableBehaviour.Status.EXTENDED_TRACKED) {
			UnitySingleton<MyTrackableEventManager>.Instance.OnTrackingFound (_TrackableBehaviour);
		} else {
			UnitySingleton<MyTrackableEventManager>.Instance.OnTrackingLost (_TrackableBehaviour);
		}
	}

	public  void Clean()
	{
		// Destroys every child right away, so the target holds no content afterwards. A copy is
		// walked, as each destroy shifts the children.
		foreach (Transform item in transform.Cast<Transform>().ToArray()) {
			DestroyImmediate(item.gameObject);
		}
	}
	
	#endregion // PUBLIC_METHODS
}
