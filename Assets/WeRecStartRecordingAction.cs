/*
 * Starts recording on Android when its state is entered and, on click, leaves the state only after
 * a minimum recording time.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class WeRecStartRecordingAction : UIChangeStateOnTrigger {

	public float MinRecordTime = 5F;

	public override void OnPointerClick(BaseEventData eventData)
    {
		StopRecording ();
    }

	protected override void OnEnter(){
		base.OnEnter ();
		if (Application.platform == RuntimePlatform.Android && Application.platform != RuntimePlatform.WindowsEditor) {
			WeRecHelper.startRecording ();
		}
	}

	public void StopRecording () {
		// Example: with 5, a click 3 s after entering switches to the Prompt state instead.
		if (Time.time - EnterTime < MinRecordTime) {
			Manager.ChangeGameState ("Prompt");
		} else {
			EnterGameState ();
		}
	}

}
