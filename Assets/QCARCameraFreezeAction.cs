using UnityEngine;

/// <summary>
/// While its state is active, the Vuforia renderer is paused and game time is stopped; leaving the
/// state resumes rendering and sets the time scale to 1.
/// </summary>
public class QCARCameraFreezeAction : GameStateAction
{
	protected override void OnEnter ()
	{
		UnitySingleton<QCARCameraManager>.Instance.Freeze ();
		Time.timeScale = 0;
	}

	protected override void OnLeave ()
	{
		UnitySingleton<QCARCameraManager>.Instance.UnFreeze ();
		Time.timeScale = 1;
	}
}
