/*
 * Turns a double tap into a state change: OnEnter subscribes to the InteractionManager double-tap
 * event, OnLeave removes it, and each double tap in between calls EnterGameState.
 */
using UnityEngine;

public class DoubleTapChangeGameStateAction : EnterGameStateAction
{

    protected override void OnEnter()
    {
        //Start listening
        UnitySingleton<InteractionManager>.Instance.HandleOnDoubleTap += HandleOnDoubleTap;
    }

    protected override void OnLeave()
    {
        UnitySingleton<InteractionManager>.Instance.HandleOnDoubleTap -= HandleOnDoubleTap;
    }

    protected virtual void HandleOnDoubleTap(TapGesture gesture)
    {
        Debug.Log(name + " HandleOnDoubleTap");
        EnterGameState();
    }

}
