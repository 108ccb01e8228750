/*
 * Adds one splat through CameraSplatEffectAction.Instance, DelayTime seconds after Start; that
 * Instance must already be set.
 */
using UnityEngine;

public class CameraSplatEffectItem : MonoBehaviour
{
    public float DelayTime;

    void Start()
    {
        Invoke("AddEffectItem",DelayTime);
    }

    private void AddEffectItem()
    {
        CameraSplatEffectAction.Instance.AddEffectItem();
    }
}
