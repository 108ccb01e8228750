/*
 * Generic MonoBehaviour singleton base that finds its instance lazily and, when flagged, persists
 * across scenes and destroys later duplicates.
 */
using UnityEngine;

public class UnitySingleton<T> : MonoBehaviour where T : Component
{
    public bool IsDontDestory;

    private static T instance;
    public static T Instance
    {
        get
        {
            if (instance == null)
            {
                // Falls back to a scene search when no Awake has registered an instance yet.
                instance = FindObjectOfType(typeof(T)) as T;
            }
            return instance;
        }
    }

    protected virtual void Awake()
    {
        if (IsDontDestory)
        {
            DontDestroyOnLoad(gameObject);
        }
        if (instance == null)
        {
            instance = this as T;
        }
        else if (IsDontDestory)
        {
            Destroy(gameObject);
        }
    }
}
