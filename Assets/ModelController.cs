/*
 * Lets a model be selected by click and rotated or scaled from UI sliders, pinch, swipe and drag
 * input raised by singleton managers. Start records the local transform as the base pose. Each
 * OnEnable resets the normalized rotation and scale values to the 0.5 midpoint and subscribes to
 * whichever managers exist, and OnDisable unsubscribes. Normalized values between 0 and 1 are
 * turned into 0.1 second DOTween rotations or scales relative to that base pose.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;

public class ModelController : MonoBehaviour
{
    /// <summary>
    /// Raised last in DoModelClick, after the selection, sound, slider sync and run pulse have been
    /// started.
    /// </summary>
    public System.Action OnModelClick;
    public Animator modelAnimator;
    public float CurrentRotationValue { get; private set; }
    public float CurrentRotationXValue { get; private set; }
    public float CurrentRotationYValue { get; private set; }
    public float CurrentRotationZValue { get; private set; }
    /// <summary>
    /// Normalized scale position, where 0.5 means BaseScale; see DoScale for the mapping.
    /// </summary>
    public float CurrentScaleValue { get; private set; }
    public float MinScale = 0.5f;
    public float MaxScale = 1.5f;

    private Vector3 basePosition = Vector3.zero;
    public Vector3 BasePosition 
    { 
        get
        {
            return basePosition;
        }
        private set
        {
            basePosition = value;
        }
    }

    private Quaternion baseRotation = Quaternion.identity;
    public Quaternion BaseRotation 
    { 
        get
        {
            return baseRotation;
        }
        private set
        {
            baseRotation = value;
        }
    }

    /// <summary>
    /// Stays Vector3.zero until Start runs, which OnEnable uses to tell whether a base scale has
    /// been recorded yet.
    /// </summary>
    private Vector3 baseScale = Vector3.zero;
    public Vector3 BaseScale 
    { 
        get
        {
            return baseScale;
        }
        private set
        {
            baseScale = value;
        }
    }

    protected ModelAction[] modelActions;

    void Awake()
    {

    }

    void Start()
    {
        // Hands this controller to every ModelAction below it, so clicks on child colliders reach
        // DoModelClick.
        modelActions = GetComponentsInChildren<ModelAction>();
        for (int i = 0; i < modelActions.Length; i++)
        {
            modelActions[i].Controller = this;
        }

        BasePosition = transform.localPosition;
        BaseRotation = transform.localRotation;
        BaseScale = transform.localScale;
    }

    protected virtual void OnEnable()
    {
        if (modelAnimator == null)
        {
            modelAnimator = GetComponent<Animator>();
        }

        // On the first enable, OnEnable runs before Start, so BaseScale is still zero and nothing
        // is restored. Later enables put the model back to its recorded scale.
        if (BaseScale != Vector3.zero)
        {
            transform.localScale = BaseScale;
        }

        CurrentRotationValue = 0.5f;
        CurrentRotationXValue = 0.5f;
        CurrentRotationYValue = 0.5f;
        CurrentRotationZValue = 0.5f;
        CurrentScaleValue = 0.5f;

        if (UnitySingleton<ModelSliderController>.Instance != null)
        {
            UnitySingleton<ModelSliderController>.Instance.OnRotationSliderValueChanged += OnRotationSliderValueChanged;
            UnitySingleton<ModelSliderController>.Instance.OnScaleSliderValueChanged += OnScaleSliderValueChanged;

            // Pushes the reset midpoints into the sliders so they match this model.
            UnitySingleton<ModelSliderController>.Instance.SetSliderValue(CurrentRotationValue, CurrentScaleValue);
        }

        if (UnitySingleton<InteractionPinchToScale>.Instance != null)
        {
            UnitySingleton<InteractionPinchToScale>.Instance.OnPinchToScale += OnPinchToScale;
        }

        if (UnitySingleton<InteractionSwipeToRotate>.Instance != null)
        {
            UnitySingleton<InteractionSwipeToRotate>.Instance.OnSwipeToRotateHorizontally += OnSwipeToRotateHorizontally;
            UnitySingleton<InteractionSwipeToRotate>.Instance.OnSwipeToRotateVertically += OnSwipeToRotateVertically;
        }

        if (UnitySingleton<InteractionDragToRotate>.Instance != null)
        {
            UnitySingleton<InteractionDragToRotate>.Instance.OnDragToRotate += OnDragToRotate;
        }
    }

    protected virtual void OnDisable()
    {
        if (UnitySingleton<ModelSliderController>.Instance != null)
        {
            UnitySingleton<ModelSliderController>.Instance.OnRotationSliderValueChanged -= OnRotationSliderValueChanged;
            UnitySingleton<ModelSliderController>.Instance.OnScaleSliderValueChanged -= OnScaleSliderValueChanged;
        }

        if (UnitySingleton<InteractionPinchToScale>.Instance != null)
        {
            UnitySingleton<InteractionPinchToScale>.Instance.OnPinchToScale -= OnPinchToScale;
        }

        if (UnitySingleton<InteractionSwipeToRotate>.Instance != null)
        {
            UnitySingleton<InteractionSwipeToRotate>.Instance.OnSwipeToRotateHorizontally -= OnSwipeToRotateHorizontally;
            UnitySingleton<InteractionSwipeToRotate>.Instance.OnSwipeToRotateVertically -= OnSwipeToRotateVertically;
        }

        if (UnitySingleton<InteractionDragToRotate>.Instance != null)
        {
            UnitySingleton<InteractionDragToRotate>.Instance.OnDragToRotate -= OnDragToRotate;
        }

        StopRunAnimation();
    }

    void OnMouseUp()
    {
        DoModelClick();
    }

    public virtual void DoModelClick()
    {
        if (UnitySingleton<MultiModelManager>.Instance != null)
        {
            UnitySingleton<MultiModelManager>.Instance.CurrentSelectTransform = transform;
        }

        if (UnitySingleton<FaYinManager>.Instance != null)
        {
            UnitySingleton<FaYinManager>.Instance.PlaySoundFX(name);
        }

        if (UnitySingleton<ModelSliderController>.Instance != null)
        {
            // Loads this model's own values into the shared sliders. The resulting slider
            // callbacks carry values equal to the current ones, so the equality checks in the
            // handlers return without tweening.
            UnitySingleton<ModelSliderController>.Instance.SetSliderValue(CurrentRotationValue, CurrentScaleValue);
        }

        StartCoroutine("PlayRunAnimation");

        if (OnModelClick != null)
        {
            OnModelClick();
        }
    }

    /// <summary>
    /// Pulses IsRun: it stays true until the end of the current frame, then is cleared through
    /// StopRunAnimation.
    /// </summary>
    IEnumerator PlayRunAnimation()
    {
        if (modelAnimator == null)
        {
            yield break;
        }

        modelAnimator.SetBool("IsRun", true);
        yield return new WaitForEndOfFrame();

        StopRunAnimation();
    }

    void OnRotationSliderValueChanged(float value)
    {
        if (IsSelectSelf() == false)
        {
            return;
        }

        // Skips repeated values so that an unchanged slider position does not restart the tween.
        if (CurrentRotationValue == value)
        {
            return;
        }

        // 0 shun -> 0.5 zhong -> 1 ni
        CurrentRotationValue = value;

        // Maps 0..1 to 0..360 degrees about Y. For example, 0.25 gives 90 degrees, while 0 and 1
        // give the same orientation.
        Vector3 targetRotation = new Vector3(0, 360 * value, 0);
        transform.DORotate(targetRotation, 0.1f);
    }

    void DoRotateX(float value)
    {
        if (CurrentRotationValue == value)
        {
            return;
        }

        // 0 shun -> 0.5 zhong -> 1 ni
        CurrentRotationXValue = value;

        Vector3 targetRotation = new Vector3(360 * value, 0, 0);
        transform.DORotate(targetRotation, 0.1f);
    }

    void DoRotateY(float value)
    {
        if (CurrentRotationYValue == value)
        {
            return;
        }

        // 0 shun -> 0.5 zhong -> 1 ni
        CurrentRotationYValue = value;

        Vector3 targetRotation = new Vector3(0, 360 * value, 0);
        transform.DORotate(targetRotation, 0.1f);
    }

    void DoRotateZ(float value)
    {
        if (CurrentRotationZValue == value)
        {
            return;
        }

        // 0 shun -> 0.5 zhong -> 1 ni
        CurrentRotationZValue = value;

        Vector3 targetRotation = new Vector3(0, 0, 360 * value);
        transform.DORotate(targetRotation, 0.1f);
    }

    void OnScaleSliderValueChanged(float value)
    {
        if (IsSelectSelf() == false)
        {
            return;
        }
        DoScale(value);
    }

    void DoScale(float value)
    {

        if (CurrentScaleValue == value)
        {
            return;
        }

        // 0 small -> 0.5 zhong -> 1 big
        CurrentScaleValue = value;

        // Above 0.5 the scale grows toward 1 + MaxScale times the base; below 0.5 it shrinks
        // toward 1 - MinScale times the base. For example, MaxScale 1.5 and value 0.75 give offset
        // 0.75 and 1.75 times the base, MinScale 0.5 and value 0.25 give offset -0.25 and 0.75
        // times the base, and 0.5 gives exactly the base.
        float offset = 1f;
        if (value > 0.5f)
        {
            offset = (value - 0.5f) * 2.0f * MaxScale;
        }
        else
        {
            offset = (0.5f - value) * -2.0f * MinScale;
        }

        Vector3 targetScale = BaseScale + BaseScale * offset;
        transform.DOScale(targetScale, 0.1f);
    }

    void OnPinchToScale(float value)
    {
        if (IsSelectSelf() == false)
        {
            return;
        }

        // Pinch values are deltas on the normalized scale, clamped to 0..1; for example, 0.9 plus
        // 0.2 becomes 1.
        float newValue = CurrentScaleValue + value;
        newValue = Mathf.Clamp(newValue, 0, 1.0f);

        DoScale(newValue);
    }

    void OnSwipeToRotateHorizontally(float value)
    {
        if (IsSelectSelf() == false)
        {
            return;
        }

        // Adds the swipe delta to the Y value and passes the result through MathHelper.LoopClamp
        // with bounds -1 and 1. DoRotateY then turns it into degrees, for example -0.5 into -180.
        float newValue = CurrentRotationYValue + value;
        newValue = MathHelper.LoopClamp(newValue, -1, 1.0f);

        DoRotateY(newValue);
    }

    void OnSwipeToRotateVertically(float value)
    {
        if (IsSelectSelf() == false)
        {
            return;
        }

        float newValue = CurrentRotationZValue + value;
        newValue = MathHelper.LoopClamp(newValue, -1, 1.0f);

        DoRotateZ(newValue);
    }

    void OnDragToRotate(Vector2 angularMove)
    {
        if (IsSelectSelf() == false)
        {
            return;
        }

        Vector3 currentEulerAngles = transform.localEulerAngles;
        // Turns the local yaw directly by the horizontal drag amount, normalized by
        // MathHelper.NormalizePitch and clamped to ±360. The normalized rotation values are not
        // updated, so the sliders do not follow drag rotation.
        currentEulerAngles.y = Mathf.Clamp(MathHelper.NormalizePitch(currentEulerAngles.y - angularMove.x), -360, 360);
        transform.localEulerAngles = currentEulerAngles;
    }

    bool IsSelectSelf()
    {
        // Returns true, so the selection guard in every input handler lets the call through.
        return true;
    }

    public void StopRunAnimation()
    {
        if (modelAnimator != null)
        {
            modelAnimator.SetBool("IsRun", false);
        }
    }
}
