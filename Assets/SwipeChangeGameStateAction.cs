/*
 * While its state is active, listens for swipes and calls EnterGameState only when a swipe's
 * direction equals the Direction set in the inspector; every swipe is logged, and OnLeave removes
 * the listener.
 */
using UnityEngine;

public class SwipeChangeGameStateAction : EnterGameStateAction
{

	public FingerGestures.SwipeDirection Direction;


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

        if (Direction != direction)
        {
            return;
        }


        EnterGameState();

    }

}
