/*
 * Points the inherited pinch-to-scale behaviour at ModelManager's active model. It subscribes to
 * InteractionManager pinches itself and leaves game-state enter and leave empty.
 */
using UnityEngine;

public class ModelPinchToScale : PinchToScaleAction
{
    public ModelManager manager;

    void Start()
    {
        if (manager == null)
        {
            manager = GetComponent<ModelManager>();
        }

        UnitySingleton<InteractionManager>.Instance.HandleOnPinch += HandleOnPinch;
    }

    void Update()
    {
        // OnUpdate only runs once a pinch has given it a target transform.
        if (targetTransform != null)
        {
            OnUpdate();
        }
    }

    protected override void OnEnter()
    {
        
    }

    protected override void OnLeave()
    {
        
    }

    protected override void HandleOnPinch(PinchGesture gesture)
    {
        if (manager == null || manager.ActiveObject == null)
        {
            return;
        }

        targetTransform = manager.ActiveObject.transform;
        // Each pinch starts again from the model's current scale.
        baseScale = targetTransform.localScale;
        IdealScaleAmount = ScaleAmount;

        base.HandleOnPinch(gesture);
    }
}
