/*
 * After a delay, reparents the object directly under its hierarchy's root.
 */
using UnityEngine;

public class MoveSelfToRoot : MonoBehaviour
{
    public float DelayTime = 5f;
    // Use this for initialization
    void Start()
    {
        Invoke("Move", DelayTime);
    }

    void Move()
    {
        transform.parent = transform.root;
    }
}
