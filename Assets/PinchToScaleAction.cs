using UnityEngine;

/// <summary>
/// Pinch to scale action. ScaleAmount is the target's current scale relative to baseScale.
/// </summary>
public class PinchToScaleAction : GameStateAction
{
	public Transform targetTransform;
	public Vector3 baseScale;
	public float IdealScaleAmount = 1;
	public float factor = 0.01f;
	public float speed = 5;

	public float ScaleAmount {
		get { return targetTransform.localScale.magnitude / baseScale.magnitude; }
	}

	void Start ()
	{
		if (targetTransform != null) {
			baseScale = targetTransform.localScale;
		}
	}

	protected override void OnEnter ()
	{
		UnitySingleton<InteractionManager>.Instance.HandleOnPinch += HandleOnPinch;
	}

	protected override void OnLeave ()
	{
		UnitySingleton<InteractionManager>.Instance.HandleOnPinch -= HandleOnPinch;
	}

	protected override void OnUpdate ()
	{
		targetTransform.localScale = Vector3.Lerp (targetTransform.localScale, baseScale * IdealScaleAmount, Time.deltaTime * speed);
	}

	protected virtual void HandleOnPinch (PinchGesture gesture)
	{
		// Example: a pinch delta of 50 at factor 0.01 adds 0.5 to the ideal amount.
		IdealScaleAmount += factor * gesture.Delta;
	}
}
