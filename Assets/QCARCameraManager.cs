using UnityEngine;
using Vuforia;

/// <summary>
/// Wraps Vuforia calls that pause and resume rendering, and restarts Vuforia by deinitialising it
/// and then initialising it again.
/// </summary>
public class QCARCameraManager : UnitySingleton<QCARCameraManager>
{
	public void Freeze ()
	{
		QCARRenderer.Instance.Pause (true);
	}

	public void UnFreeze ()
	{
		QCARRenderer.Instance.Pause (false);
	}

	public void Restart ()
	{
		QCARManager.Instance.Deinit ();
		QCARManager.Instance.Init ();
	}

}
