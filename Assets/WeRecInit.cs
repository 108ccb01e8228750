/*
 * Instantiates the assigned prefab at Start and parents it under this object, logging a warning if
 * no object results.
 */
using UnityEngine;

public class WeRecInit : MonoBehaviour
{
    public GameObject androidPrefab;
    public bool isShowWeRecToolbar;

    // Use this for initialization
    void Start()
    {
        GameObject newGo = Instantiate(androidPrefab) as GameObject;
        if (newGo != null)
        {
            newGo.transform.parent = transform;
        }
        else
        {
            Debug.LogWarning("WeRecInit instantiate android prefab error.");
        }
    }
}
