/*
 * Button that switches between the front and back camera. The camera is stopped and deinitialised
 * before it is initialised with the other direction and started again.
 */
using UnityEngine;
using Vuforia;
using UnityEngine.UI;
using UnityEngine.Events;

[RequireComponent(typeof(Button))]
public class QCARCameraSwap : MonoBehaviour
{
	private Button button;

	void Start ()
	{
		button = GetComponent<Button>();
		button.onClick.AddListener (OnClick);
	}

	void OnClick ()
	{
		CameraDevice.CameraDirection cameraDirection = CameraDevice.Instance.GetCameraDirection ();
		CameraDevice.Instance.Stop();
		CameraDevice.Instance.Deinit();
		// The default direction is treated as back, so it swaps to front.
		if (cameraDirection == CameraDevice.CameraDirection.CAMERA_DEFAULT || cameraDirection == CameraDevice.CameraDirection.CAMERA_BACK) 
		{
			CameraDevice.Instance.Init (CameraDevice.CameraDirection.CAMERA_FRONT);
		}
		else 
		{
			CameraDevice.Instance.Init (CameraDevice.CameraDirection.CAMERA_BACK);
		}
		CameraDevice.Instance.Start();
	}
}
