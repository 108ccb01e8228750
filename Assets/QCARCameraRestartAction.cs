using UnityEngine;

/// <summary>
/// When its state is entered, restarts Vuforia through QCARCameraManager.
/// </summary>
public class QCARCameraRestartAction : GameStateAction
{
	protected override void OnEnter ()
	{
		UnitySingleton<QCARCameraManager>.Instance.Restart ();
	}
}
