using UnityEngine;

public class DestroySelf : MonoBehaviour
{
    public float DelayTime = 5f;
    // Use this for initialization
    void Start()
    {
        // Destroys the whole GameObject, not just this component, DelayTime seconds after Start.
        Destroy(gameObject, DelayTime);
    }
}
