/*
 * Stops recording when its state is entered or when this element is clicked, through one shared
 * method that calls the helper only on Android.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class WeRecStopRecordingAction : GameStateAction, IPointerClickHandler {
	
	public void OnPointerClick (PointerEventData eventData) {
		StopRecording ();
	}
	
	protected override void OnEnter () {
		StopRecording ();
	}

	public void StopRecording () {
		// On any other platform this method does nothing.
		if (Application.platform == RuntimePlatform.Android && Application.platform != RuntimePlatform.WindowsEditor) {
			WeRecHelper.stopRecording ();
        }

	}

    private void StopCallback(bool result)
    {
        Debug.Log("WeRecStopRecordingAction StopCallback:" + result);
    }

    private void LimitTimeCallback()
    {
        Debug.Log("WeRecStopRecordingAction LimitTimeCallback.");
    }
}
