/*
 * While its state is active, rotates targetTransform on each swipe using the RotateConfig entries
 * whose direction matches.
 */
using UnityEngine;

[System.Serializable]
public class RotateConfig {

	public FingerGestures.SwipeDirection direction;

	public Vector3 eulerAngles;
}

/// <summary>
/// Swipe to rotate action.
/// </summary>
public class SwipeToRotateAction : GameStateAction
{

	public Transform targetTransform;
	public RotateConfig[] rotateConfigs;


    protected override void OnEnter()
    {
        //Start listening
		UnitySingleton<InteractionManager>.Instance.HandleOnSwipe += HandleOnSwipe;
    }

    protected override void OnLeave()
    {
		UnitySingleton<InteractionManager>.Instance.HandleOnSwipe -= HandleOnSwipe;
    }

    protected virtual void HandleOnSwipe(SwipeGesture gesture)
    {

		FingerGestures.SwipeDirection direction = gesture.Direction;

		Debug.Log (name + " HandleOnSwipe, Direction:" + direction.ToString());

		for (int index = 0; index < rotateConfigs.Length; ++index) {

			RotateConfig config = rotateConfigs [index];

			if (config.direction == direction)
			{

				// Every matching entry is applied in array order, so two entries for the same
				// direction add up; Rotate with a Vector3 works in the transform's local space by
				// default.
				targetTransform.Rotate (config.eulerAngles);
			}
		}
    }

}
