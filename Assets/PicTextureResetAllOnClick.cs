/*
 * Clicking this UI element resets every registered texture object through PicTextureObjectManager.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class PicTextureResetAllOnClick : MonoBehaviour,IPointerClickHandler
{
    public void OnPointerClick(PointerEventData eventData)
    {
        UnitySingleton<PicTextureObjectManager>.Instance.ResetAll();
    }
}
