/*
 * When its state is entered, turns the camera torch on or off according to IsOpen.
 */
using UnityEngine;

public class QCARCameraFlashSetAction : GameStateAction {
	/// <summary>
	/// 开启闪光灯
	/// </summary>
	public bool IsOpen;
	
	protected override void OnEnter ()
	{
		Vuforia.CameraDevice.Instance.SetFlashTorchMode (IsOpen);
	}

	private void OnClick ()
	{
		Vuforia.CameraDevice.Instance.SetFlashTorchMode (IsOpen);
	}
}
