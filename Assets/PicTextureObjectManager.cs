/*
 * Keeps PicTextureObjectAction entries by name and the TextureObject currently in use.
 * InitTargetTexture hands a changed object's image target to TargetTexture, clears its flag and
 * records it as current. When there is nothing to redo, it switches straight to the drawing child
 * state named after the object. ResetAll returns to the drawing parent state and marks each
 * registered object changed. ChangeTexture forwards a new texture to the current object.
 */
using System.Collections.Generic;
using UnityEngine;
using Vuforia;
using DG.Tweening;

public class PicTextureObjectManager : UnitySingleton<PicTextureObjectManager>
{
    public bool forceResetWhenLeave = false;
    public string drawingParentStateName = "/Main/Drawing";
    public Dictionary<string, PicTextureObjectAction> picTextureObjects = new Dictionary<string, PicTextureObjectAction>();

    public TextureObject CurrentTextureObject { get; private set; }

    public void Register(string objectName, PicTextureObjectAction objectAction)
    {
        // The first registration for a name wins; later ones are ignored.
        if (picTextureObjects.ContainsKey(objectName)) return;

        picTextureObjects.Add(objectName, objectAction);
    }

    public void ResetAll()
    {
        GameStateHelper.ChangeGameState(drawingParentStateName);
        foreach (var item in picTextureObjects.Values)
        {
            item.textureObject.m_Change = true;
        }
    }

    /// <summary>
    /// 处理目标识别图
    /// </summary>
    public void InitTargetTexture(string textureName, TextureObject textureObject)
    {
        if (textureObject == null || textureObject.m_ImageTarget == null
            || !textureObject.m_Change)
        {
            // With the default parent and textureName "Cat" this enters "/Main/Drawing/Cat".
            GameStateHelper.ChangeGameState(string.Format("{0}/{1}", drawingParentStateName, textureName));
            return;
        }

        // Cleared before the handoff so PicTextureObjectAction.OnUpdate stops requesting
        // processing each frame.
        textureObject.m_Change = false;

        //记录这个ImageTarget
        CurrentTextureObject = textureObject;

        TargetTexture.Instance.InitTargetTexture(textureObject.m_ImageTarget.GetComponent<ImageTargetBehaviour>(), textureObject.m_ImageTarget);
    }

    public void ChangeTexture(Texture textureNew)
    {
        if (CurrentTextureObject == null) return;
        if (textureNew == null) return;

        CurrentTextureObject.ChangeTexture(textureNew);
    }

}
