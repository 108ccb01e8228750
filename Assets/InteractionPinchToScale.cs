using UnityEngine;
using System;

/// <summary>
/// Interaction pinch to scale.
/// </summary>
public class InteractionPinchToScale : UnitySingleton<InteractionPinchToScale>
{


	public Action<float> OnPinchToScale;
	public float factor = 0.01f;

	// Use this for initialization
	void Start () {
		UnitySingleton<InteractionManager>.Instance.HandleOnPinch += HandleOnPinch;
	}

	void HandleOnPinch (PinchGesture gesture)
	{
		if (OnPinchToScale == null) {
			return;
		}
		// Example: a pinch delta of 50 at factor 0.01 sends 0.5 to listeners.
		OnPinchToScale (factor * gesture.Delta);
	}


}
