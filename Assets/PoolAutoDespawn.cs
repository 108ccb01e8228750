using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PoolAutoDespawn : MonoBehaviour
{
    /// <summary>
    /// True only between spawn and despawn, so a disable outside the pool does not despawn twice.
    /// </summary>
    bool isCreate;

    public float delayTime = 3;

    void OnSpawned()
    {
        isCreate = true;
        StartCoroutine("AutoDespawen");
    }

    void OnDespawned()
    {
        isCreate = false;
        StopCoroutine("AutoDespawen");
    }

    void OnDisable()
    {
        // Being disabled while spawned, e.g. when a parent is hidden, returns the instance to the
        // pool at the end of the frame: Unity refuses to reparent it while its parent deactivates.
        if (!isCreate) return;

        StopCoroutine("AutoDespawen");
        UnitySingleton<PoolManagerHelper>.Instance.StartCoroutine(DespaweAtEndOfFrame());
    }

    // Run by the pool's helper, as this object is inactive now.
    IEnumerator DespaweAtEndOfFrame()
    {
        yield return new WaitForEndOfFrame();
        UnitySingleton<PoolManagerHelper>.Instance.Despawe(transform);
    }

    IEnumerator AutoDespawen()
    {
        yield return new WaitForSeconds(delayTime);
        UnitySingleton<PoolManagerHelper>.Instance.Despawe(transform);
    }
}
