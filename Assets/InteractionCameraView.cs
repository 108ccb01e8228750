/*
 * Moves and tilts this object from gesture input: pinch values shift local Z within minPosZ and
 * maxPosZ, and drag values change the local Z rotation within the pitch limits.
 */
using UnityEngine;
using DG.Tweening;

public class InteractionCameraView : MonoBehaviour {


	public float minPosZ;
	public float maxPosZ;
	public float scaleFactor = 10f;

	public float minPitchAngle = -60f;
	public float maxPitchAngle = 60f;

	void OnEnable() {
		if (UnitySingleton<InteractionPinchToScale>.Instance != null) {
			UnitySingleton<InteractionPinchToScale>.Instance.OnPinchToScale += OnPinchToScale;	
		}
		if (UnitySingleton<InteractionDragToRotate>.Instance != null) {
			UnitySingleton<InteractionDragToRotate>.Instance.OnDragToRotate += OnDragToRotate;	
		}
	}

	void OnDisable() {
		if (UnitySingleton<InteractionPinchToScale>.Instance != null) {
			UnitySingleton<InteractionPinchToScale>.Instance.OnPinchToScale -= OnPinchToScale;	
		}
		if (UnitySingleton<InteractionDragToRotate>.Instance != null) {
			UnitySingleton<InteractionDragToRotate>.Instance.OnDragToRotate -= OnDragToRotate;	
		}
	}

	void OnPinchToScale(float value)
	{
		// Example: z at 5, value 0.2 and scaleFactor 10 give 7, which is then clamped to the
		// range.
		float posZ = transform.localPosition.z + value*scaleFactor;
		if (posZ < minPosZ) {
			posZ = minPosZ;
		} else if (posZ > maxPosZ) {
			posZ = maxPosZ;
		}
		transform.DOLocalMoveZ(posZ, 0);
	}

	void OnDragToRotate(Vector2 angularMove)
	{
		Vector3 newEuler = transform.localEulerAngles;
		// Only the Y part of the drag is used, and it is written to the Z Euler angle after
		// NormalizePitch and clamping to the pitch limits.
		newEuler.z = Mathf.Clamp(MathHelper.NormalizePitch( newEuler.z + angularMove.y), minPitchAngle, maxPitchAngle);
		transform.localEulerAngles = newEuler;
	}
}
