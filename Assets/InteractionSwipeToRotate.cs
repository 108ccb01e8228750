/*
 * Maps each swipe to a fixed rotation step of size factor: left and right swipes raise
 * OnSwipeToRotateHorizontally, up and down swipes raise OnSwipeToRotateVertically, and other
 * directions are ignored.
 */
using UnityEngine;

/// <summary>
/// Interaction swipe to rotate.
/// </summary>
public class InteractionSwipeToRotate : UnitySingleton<InteractionSwipeToRotate>
{
	public float factor = 0.1f;

	public System.Action<float> OnSwipeToRotateHorizontally;
	public System.Action<float> OnSwipeToRotateVertically;

	// Use this for initialization
	void Start () {
		UnitySingleton<InteractionManager>.Instance.HandleOnSwipe += HandleOnSwipe;
	}

	void HandleOnSwipe (SwipeGesture gesture)
	{
		switch (gesture.Direction) {
		case FingerGestures.SwipeDirection.Right:
		case FingerGestures.SwipeDirection.Left:
			float horizontalFactor = factor;
			// Signs: Right and Up give -factor, Left and Down give +factor; with factor 0.1, a
			// right swipe sends -0.1.
			if (gesture.Direction == FingerGestures.SwipeDirection.Right) {
				horizontalFactor = -factor;
			}
			if(OnSwipeToRotateHorizontally != null) {
				OnSwipeToRotateHorizontally(horizontalFactor);
			}
			break;
		case FingerGestures.SwipeDirection.Up:
		case FingerGestures.SwipeDirection.Down:
			float verticalFactor = factor;
			if (gesture.Direction == FingerGestures.SwipeDirection.Up) {
				verticalFactor = -factor;
			}
			if(OnSwipeToRotateVertically != null) {
				OnSwipeToRotateVertically(verticalFactor);
			}
			break;
		default:
			break;
		}
	}

}
