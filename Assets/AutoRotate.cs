/*
 * Rotates the object by a fixed Euler step on every physics tick.
 */
using UnityEngine;

public class AutoRotate : MonoBehaviour
{
    public Vector3 eulerAngles;
    void Start()
    {
    }

    void FixedUpdate()
    {
        transform.Rotate(eulerAngles);
    }
}
