/*
 * Sends a model along a random CatmullRom path of local points when it is clicked, or after
 * RandomMoveDelayTime when it is enabled with RandomMoveOnEnable set. Each run picks RandomCount
 * points inside the configured X, Y and Z ranges, optionally ends at the controller's base
 * position, and faces along the path. On completion the base rotation is restored and, if IsLoop
 * is set, a new run starts. Disabling kills a playing tween and puts the model at the local
 * origin.
 */
using DG.Tweening;
using UnityEngine;

[RequireComponent(typeof(ModelController))]
public class ModelRandomMove : MonoBehaviour
{
    public float MoveDuration = 3.0f;
    public int RandomCount = 3;
    public float MinRandomX = -1;
    public float MaxRandomX = 1;
    public float MinRandomY = -1;
    public float MaxRandomY = 1;
    public float MinRandomZ = -1;
    public float MaxRandomZ = 1;
    public float RandomMoveDelayTime = 1.0f;
    public bool IsBack = true;
    public int ForwardDirect = 0;
    public int ForwardUp = 0;
    public bool RandomMoveOnEnable = false;
    public bool IsLoop = false;

    private ModelController controller;
    private Vector3[] wayPoints;
    private Tweener tweener;

	void Start ()
    {
        controller = GetComponent<ModelController>();
        controller.OnModelClick += OnModelClick;
    }

    void OnEnable ()
    {
        if (RandomMoveOnEnable)
        {
            Invoke("RandomMove", RandomMoveDelayTime);
        }
    }

    void OnDisable ()
    {
        if (tweener != null && tweener.IsPlaying())
        {
            tweener.Kill();
        }

        transform.localPosition = Vector3.zero;
    }

    void OnModelClick ()
    {
        RandomMove();
    }

    void RandomMove()
    {
        if (tweener != null && tweener.IsPlaying())
        {
            tweener.Kill();
        }

        if (wayPoints == null || wayPoints.Length == 0)
        {
            // The array is sized on the first run only, so RandomCount and IsBack must not change
            // afterwards. For example, RandomCount 3 with IsBack gives four points, the last being
            // BasePosition.
            wayPoints = IsBack ? new Vector3[RandomCount + 1] : new Vector3[RandomCount];
        }

        for (int i = 0; i < RandomCount; i++)
        {
            // Equal bounds fix that axis to the bound instead of calling Random.Range.
            float randomX = (MinRandomX == MaxRandomX ? MinRandomX : Random.Range(MinRandomX, MaxRandomX));
            float randomY = (MinRandomY == MaxRandomY ? MinRandomY : Random.Range(MinRandomY, MaxRandomY));
            float randomZ = (MinRandomZ == MaxRandomZ ? MinRandomZ : Random.Range(MinRandomZ, MaxRandomZ));

            wayPoints[i] = new Vector3(randomX, randomY, randomZ);
        }

        if (IsBack)
        {
            wayPoints[RandomCount] = controller.BasePosition;
        }

        Move();
    }

    void OnComplete ()
    {
        transform.localRotation = controller.BaseRotation;

        if (IsLoop)
        {
            RandomMove();
        }
    }

    void Move ()
    {
        // A value of zero leaves the look direction unset; for example, ForwardDirect -1 gives
        // Vector3.back.
        Vector3? forwardDirect = null;
        if (ForwardDirect != 0)
        {
            forwardDirect = Vector3.forward * ForwardDirect;
        }

        Vector3? forwardUp = null;
        if (ForwardUp != 0)
        {
            forwardUp = Vector3.up * ForwardUp;
        }
        tweener = transform.DOLocalPath(wayPoints, MoveDuration, PathType.CatmullRom, PathMode.Full3D, 10)
            .SetOptions(true, AxisConstraint.None, AxisConstraint.None)
            .SetLookAt(0.001f, forwardDirect, forwardUp)
            .OnComplete(OnComplete);
    }
}
