/*
 * Registers itself under its GameObject name with PicTextureObjectManager, then on entering waits
 * delayHandleTarget seconds before asking the manager to process its TextureObject. With
 * forceReset on, it first marks the object changed. While the state is active, OnUpdate asks again
 * whenever m_Change is set. Leaving cancels the wait and, if the manager's forceResetWhenLeave is
 * on, marks the object changed.
 */
using System.Collections;
using UnityEngine;
public class PicTextureObjectAction : GameStateAction
{
    public TextureObject textureObject;

    public float delayHandleTarget = 1f;

    public bool forceReset = true;//强制重置，重新显示

    void Start()
    {
        UnitySingleton<PicTextureObjectManager>.Instance.Register(name, this);
    }

    protected override void OnEnter()
    {
        StartCoroutine("DelayHandleTargetTexture");
    }

    protected override void OnLeave()
    {
        StopCoroutine("DelayHandleTargetTexture");

        if (UnitySingleton<PicTextureObjectManager>.Instance.forceResetWhenLeave)
        {
            textureObject.m_Change = true;
        }
    }

    protected override void OnUpdate()
    {
        if (textureObject == null) return;
        if (!textureObject.m_Change) return;
        UnitySingleton<PicTextureObjectManager>.Instance.InitTargetTexture(name, textureObject);
    }

    IEnumerator DelayHandleTargetTexture()
    {
        if (textureObject == null)
        {
            yield break;
        }

        if (forceReset)
        {
            textureObject.m_Change = true;
        }

        // A zero or negative delay skips the wait, so processing happens within the same
        // StartCoroutine call.
        if (delayHandleTarget > 0f)
        {
            yield return new WaitForSeconds(delayHandleTarget);
        }

        UnitySingleton<PicTextureObjectManager>.Instance.InitTargetTexture(name, textureObject);
    }

}
