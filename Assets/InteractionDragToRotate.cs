/*
 * Turns a one-finger drag into smoothed rotation deltas: HandleOnDrag keeps the gesture until its
 * phase is Ended, and each frame Update scales its movement, eases angularVelocity toward it and
 * raises OnDragToRotate with the per-frame step.
 */
using UnityEngine;
using System;

/// <summary>
/// Interaction drag to rotate.
/// </summary>
public class InteractionDragToRotate : UnitySingleton<InteractionDragToRotate>
{


	public bool reverseControls;
	public float sensitivity = 360;
	public float dragAcceleration = 40;


	public bool Dragging
	{
		get { return dragGesture != null; }
	}

	Vector2 angularVelocity = Vector2.zero;

	public Action<Vector2> OnDragToRotate;

	DragGesture dragGesture;

	// Use this for initialization
	void Start () {
		UnitySingleton<InteractionManager>.Instance.HandleOnDrag += HandleOnDrag;
	}

	// Update is called once per frame
	void Update () {

		if (!Dragging)
		{
			return;
		}

		Vector2 angularMove = sensitivity * dragGesture.DeltaMove.Centimeters();

		// The lerp factor is deltaTime times dragAcceleration; at 40 and 60 fps it is about 0.67,
		// so velocity closes two thirds of the gap each frame.
		angularVelocity = Vector2.Lerp(angularVelocity, angularMove, Time.deltaTime * dragAcceleration);

		Vector2 move = Time.deltaTime * angularVelocity;
		if (reverseControls) {
			move = -move;
		}

		if (OnDragToRotate != null) {
			OnDragToRotate (move);
		}
	}

	void HandleOnDrag(DragGesture gesture)
	{
		if (gesture.Phase != ContinuousGesturePhase.Ended)
			dragGesture = gesture;
		else
			dragGesture = null;
	}

}
