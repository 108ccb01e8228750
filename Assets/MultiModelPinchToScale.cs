/*
 * Applies the inherited pinch-to-scale behaviour to whichever model MultiModelManager currently
 * selects. Each pinch retargets to that selection and takes its present scale as the baseline
 * before the base handler runs. Update drives OnUpdate only once a target exists.
 */
using UnityEngine;
using Vuforia;


public class MultiModelPinchToScale : PinchToScaleAction
{
    public MultiModelManager manager;

    void Start()
    {
        if (manager == null)
        {
            manager = GetComponent<MultiModelManager>();
        }

        UnitySingleton<InteractionManager>.Instance.HandleOnPinch += HandleOnPinch;
    }


    void Update()
    {
        if (targetTransform != null)
        {
            OnUpdate();
        }
    }

    /// <summary>
    /// Empty overrides replace the inherited enter and leave behaviour with nothing.
    /// </summary>
    protected override void OnEnter()
    {
        
    }

    protected override void OnLeave()
    {
       
    }

    protected override void HandleOnPinch(PinchGesture gesture)
    {
        if (manager == null) return;
        if (manager.CurrentSelectTransform == null) return;

        targetTransform = manager.CurrentSelectTransform;
        baseScale = targetTransform.localScale;
        IdealScaleAmount = ScaleAmount;

        base.HandleOnPinch(gesture);
    }
}
