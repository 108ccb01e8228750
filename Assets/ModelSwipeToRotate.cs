/*
 * Points the inherited swipe-to-rotate behaviour at ModelManager's active model. It subscribes to
 * InteractionManager swipes itself and leaves game-state enter and leave empty.
 */
using UnityEngine;

public class ModelSwipeToRotate : SwipeToRotateAction
{
    public ModelManager manager;

    void Start()
    {
        if (manager == null)
        {
            manager = GetComponent<ModelManager>();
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
        if (manager == null || manager.ActiveObject == null)
        {
            return;
        }

        // Each swipe retargets whichever model is active at that moment before the base handling
        // runs.
        targetTransform = manager.ActiveObject.transform;

        base.HandleOnSwipe(gesture);
    }
}
