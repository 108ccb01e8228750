/*
 * A pointer click on this object loads LoadSceneName through LoadLevelHelper, passing on both
 * inspector flags unchanged.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class LoadLevelOnClick : MonoBehaviour, IPointerClickHandler
{
	public string LoadSceneName;
	public bool ShowLoadUI;
	public bool AsyncLoad;

	public virtual void OnPointerClick (PointerEventData eventData)
	{
		LoadLevelHelper.LoadLevel (LoadSceneName, ShowLoadUI, AsyncLoad);
	}
}
