using UnityEngine;

/// <summary>
/// Switches tracking reactions on while its state is active. They are switched off again when the
/// state is left or when this object is destroyed.
/// </summary>
public class MyTrackableEnableAction : GameStateAction
{
	protected override void OnEnter ()
	{
		UnitySingleton<MyTrackableEventManager>.Instance.IsTracking = true;
	}

	protected override void OnLeave ()
	{
		UnitySingleton<MyTrackableEventManager>.Instance.IsTracking = false;
	}

	private void OnDestroy ()
	{
		if (UnitySingleton<MyTrackableEventManager>.Instance != null) {
			UnitySingleton<MyTrackableEventManager>.Instance.IsTracking = false;
		}
	}
}
