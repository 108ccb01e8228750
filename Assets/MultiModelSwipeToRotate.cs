/*
 * Routes swipe gestures to the inherited rotate handler, retargeted each time at
 * MultiModelManager's current selection. Swipes are ignored without a manager or a selection, and
 * the manager falls back to a component on this object.
 */
using UnityEngine;
using Vuforia;

public class MultiModelSwipeToRotate : SwipeToRotateAction
{
    public MultiModelManager manager;

    void Start()
    {
        if (manager == null)
        {
            manager = GetComponent<MultiModelManager>();
        }
        UnitySingleton<InteractionManager>.Instance.HandleOnSwipe += HandleOnSwipe;
    }

    protected override void OnEnter()
    {
        
    }

    protected override void OnLeave()
    {
       
    }

    protected override void HandleOnSwipe(SwipeGesture gesture)
    {
        if (manager == null) return;
        if (manager.CurrentSelectTransform == null) return;

        targetTransform = manager.CurrentSelectTransform;

        base.HandleOnSwipe(gesture);
    }

}
