/*
 * Each enable spawns a pooled ItemPrefab instance as a child of this object.
 */
using UnityEngine;

public class PoolCreateItemOnEnable : MonoBehaviour
{
    public string ItemPrefab = "FX/FX_All";

    void OnEnable()
    {
        UnitySingleton<PoolManagerHelper>.Instance.SpawnAndCacheInstane(ItemPrefab,transform, null);
    }
}
