/*
 * Forwards gestures from the required recognizer components to public Action fields that other
 * scripts subscribe to, logging each gesture as it passes.
 */
using UnityEngine;
using System;

[RequireComponent(typeof(SwipeRecognizer))]
[RequireComponent(typeof(PinchRecognizer))]
[RequireComponent(typeof(DragRecognizer))]
[RequireComponent(typeof(TwistRecognizer))]
[RequireComponent(typeof(TapRecognizer))]
public class InteractionManager : UnitySingleton<InteractionManager> {


    public  Action<TapGesture> HandleOnTap;

    public  Action<TapGesture> HandleOnDoubleTap;

    public  Action<SwipeGesture> HandleOnSwipe;

    public  Action<PinchGesture> HandleOnPinch;

    public  Action<TwistGesture> HandleOnTwist;

    public  Action<DragGesture> HandleOnDrag;

    private void OnTap(TapGesture gesture)
    {

        Debug.Log("InteractionManager OnTap");

        // Each handler checks for null because an Action field with no subscribers is null, and
        // invoking it would throw.
        if (HandleOnTap != null) {
            HandleOnTap(gesture);
        }

    }


    private void OnDoubleTap(TapGesture gesture)
    {

        Debug.Log("InteractionManager OnDoubleTap");

        if (HandleOnDoubleTap != null) {
            HandleOnDoubleTap(gesture);
        }




    }

    private void OnSwipe(SwipeGesture gesture)
    {

        Debug.Log("InteractionManager OnSwipe");

        if (HandleOnSwipe != null) {
            HandleOnSwipe(gesture);
        }
    }

    private void OnPinch(PinchGesture gesture)
    {

        Debug.Log("InteractionManager OnPinch");

        // Pinch gestures with any other finger count are dropped before reaching subscribers.
        if (gesture.Fingers.Count != 2)
        {
            return;
        }

        if (HandleOnPinch != null)
        {
            HandleOnPinch(gesture);
        }


    }

    private void OnTwist(TwistGesture gesture)
    {

        Debug.Log("InteractionManager OnTwist");

        if (HandleOnTwist != null)
        {
            HandleOnTwist(gesture);
        }
    }


    private void OnDrag(DragGesture gesture)
    {
		Debug.Log("InteractionManager OnDrag");

		// Multi-finger drags are dropped, so InteractionDragToRotate only ever receives one-finger
		// drags.
		if (gesture.Fingers.Count != 1) {
			return;
		}

        if (HandleOnDrag != null)
        {
            HandleOnDrag(gesture);
        }
    }




}
